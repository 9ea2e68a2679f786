/// <summary>
/// Eleven UI player states, numbered explicitly from OnlyIdle at 0 to ShowWing at 10.
/// </summary>
public enum UiPlayerState
{
    OnlyIdle = 0,
    ShowTime = 1,
    Idle = 2,
    Attack = 3,
    Stand = 4,
    ComeIn = 5,
    FlyUp = 6,
    FlyDown = 7,
    Flying = 8,
    Skill = 9,
    ShowWing = 10,
}
