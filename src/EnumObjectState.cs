/// <summary>
/// Declares no values, so only its default value, 0, exists.
/// </summary>
public enum EnumObjectState
{
}
