/// <summary>
/// A weapon at one stage and level (ConfigData.equipConfigData[hero * 3 + weapon][stage][level]).
/// costCoin is the price of the next step from this level.
/// </summary>
public class Equip_Data
{
    public string name;
    public int level;
    public int levelLimit;
    public int costCoin;
    public int lifeAdd;
    public int atkAdd;
    public float critRateAdd;
    public float critDamageAdd;
    public float dodgeRateAdd;
}
