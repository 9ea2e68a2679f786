/// <summary>
/// A hero at one level (ConfigData.roleConfigData[hero][level]). A row with costCrystal above 0
/// is an advance step; stars is the stage reached at this level.
/// </summary>
public class Hero_Data
{
    public string name;
    public int levelLimit;
    public int stars;
    public int costCoin;
    public int costDaimond;
    public int costCrystal;
    public int atk;
    public int life;
    public float critRate;
    public float critDamage;
    public float dodgeRate;
    public float dodgeBonus;
    public float killRate;
    public float moveSpeed;
}
