/// <summary>
/// Four vehicle states, numbered explicitly from Start at 0 to ComeIn at 3.
/// </summary>
public enum VehicleStateType
{
    Start = 0,
    Idle = 1,
    Run = 2,
    ComeIn = 3,
}
