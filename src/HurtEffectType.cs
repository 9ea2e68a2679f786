/// <summary>
/// Holds only None, which is 0 and so the default of a new field.
/// </summary>
public enum HurtEffectType
{
    None
}
