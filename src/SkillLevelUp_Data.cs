/// <summary>
/// The cost of raising a hero skill from one level (ConfigData.skillUpConfigData[hero * 3 + skill][level]).
/// </summary>
public class SkillLevelUp_Data
{
    public string name;
    public int costCoin;
    public int costStarDust;
    public int costDiamond;
}
