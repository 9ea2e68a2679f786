/// <summary>
/// Five members with explicit values 0 to 4, set in declaration order.
/// </summary>
public enum TriggerTeachEnum
{
    Move = 0,
    Attack = 1,
    Climb = 2,
    PetSkill = 3,
    ChangePet = 4
}
