/// <summary>
/// Run is 0 and so the default of a new field; RunMode is 1.
/// </summary>
public enum PlayerMoveMode
{
    Run,
    RunMode
}
