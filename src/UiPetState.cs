/// <summary>
/// Three UI pet states with explicit values 0, 1 and 2.
/// </summary>
public enum UiPetState
{
    Idle = 0,
    Show = 1,
    ComeIn = 2,
}
