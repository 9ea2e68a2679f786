/// <summary>
/// Six states of play, from Logic, the default 0, to Failed.
/// </summary>
public enum GameState
{
    Logic,
    Pause,
    ChooseRole,
    GameRun,
    Win,
    Failed
}
