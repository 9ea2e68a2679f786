/// <summary>
/// None is the unset value that SoundPlayer asks to be chosen.
/// </summary>
public enum AudioType
{
    None,
    Speak,
    Effect
}
