/// <summary>
/// The ten pet states, numbered 0 to 9; ComeIn is 0 and so the default.
/// </summary>
public enum PetStateType
{
    ComeIn,
    Idle,
    Run,
    Jump,
    Down,
    Attack,
    Show,
    Poss,
    Skill,
    Escape
}
