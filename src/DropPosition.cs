/// <summary>
/// Drop position kind; NONE is its only member.
/// </summary>
public enum DropPosition
{
    NONE
}
