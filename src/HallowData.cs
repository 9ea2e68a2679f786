/// <summary>
/// A relic at one level (ConfigData.hallowConfigData[relic][level]); the bonuses are fractions.
/// </summary>
public class HallowData
{
    public int levelLimit;
    public float atkAddPercent;
    public float lifeAddPercent;
    public float critRateAddPercent;
    public float critDamageAddPercent;
    public float dodgeRateAddPercent;
}
