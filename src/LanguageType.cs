/// <summary>
/// LanguageManager loads Resources/Language/chinese or english by this value.
/// </summary>
public enum LanguageType
{
    Chinese,
    English
}
