/// <summary>
/// Kind of living unit; Player is its only member.
/// </summary>
public enum BiontType
{
    Player
}
