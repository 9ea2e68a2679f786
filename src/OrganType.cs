/// <summary>
/// Organ kinds in a level, numbered 0 to 4 in the order declared.
/// </summary>
public enum OrganType
{
    SlidingDoor,
    IceOrgan,
    LaserOrgan,
    MoveOrgan,
    WinDoor
}
