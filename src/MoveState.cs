/// <summary>
/// Idle is 0 and so the default of a new field; Run is 1.
/// </summary>
public enum MoveState
{
    Idle,
    Run
}
