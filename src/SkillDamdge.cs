/// <summary>
/// A skill's damage at one level (ConfigData.skillDamageConfigData[damageId][level]).
/// damagePointAmount is "ratio,damage" per skill step, steps separated by ';'.
/// </summary>
public class SkillDamdge
{
    public string name;
    public int levelLimit;
    public string damagePointAmount;
}
