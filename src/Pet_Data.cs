/// <summary>
/// A pet at one level (ConfigData.petConfigData[pet][level]). A row with costFragment above 0 is
/// an advance step; creatCostFragment is the fragment count that unlocks the pet.
/// </summary>
public class Pet_Data
{
    public string name;
    public int levelLimit;
    public int stars;
    public int costCoin;
    public int costDiamond;
    public int costFragment;
    public int creatCostFragment;
    public int atk;
    public int life;
    public float critRate;
    public float critDamage;
    public int petBasic;
    public float moveSpeed;
}
