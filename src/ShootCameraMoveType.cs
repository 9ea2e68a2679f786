/// <summary>
/// Three ways a shooting camera moves: parallel, upward or downward.
/// </summary>
public enum ShootCameraMoveType
{
    ParallelMove,
    UpMove,
    DownMove
}
