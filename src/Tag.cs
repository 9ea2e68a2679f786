/// <summary>
/// Unity tag names compared with CompareTag.
/// </summary>
public static class Tag
{
    public const string Player = "Player";
    public const string Pet = "Pet";
}
