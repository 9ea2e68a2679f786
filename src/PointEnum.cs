/// <summary>
/// Declares no members, so any value it holds is an integer cast to it.
/// </summary>
public enum PointEnum
{
}
