/// <summary>
/// Only the type of LevelManger.levelType; no value is read.
/// </summary>
public enum LevelType
{
}
