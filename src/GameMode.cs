/// <summary>
/// Two modes of play; Attack, the first value, is the default 0.
/// </summary>
public enum GameMode
{
    Attack,
    FlyShoot
}
