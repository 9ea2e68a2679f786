/// <summary>
/// Enemy hurt kinds. Fly, in-fly, rot and both caught hurts end with waking up; the others end
/// walking.
/// </summary>
public enum HurtType
{
    None,
    NormalHurt,
    FlyHurt,
    InFlyHurt,
    RotHurt,
    Forward,
    FatalCatchedHurt,
    SkillCatchedHurt
}
