/// <summary>
/// FlyEnemyManager tuning, carried by each FlyEnemy and handed over by the first to register.
/// </summary>
[System.Serializable]
public class ManagerData
{
    public bool isStartTeam;
    public float attackCD;
    public float formationCD;
    /// <summary>
    /// Ring radius of the squad around its pivot.
    /// </summary>
    public float formationMaxR;
    /// <summary>
    /// Pivot heights above the player while circling and while diving.
    /// </summary>
    public float formationMaxH;
    public float formationMinH;
    public float formationMoveSpeed;
    public float formationMoveTm;
    public float moveSpeed;
    /// <summary>
    /// Pivot turn speeds: circling, fastest while diving, slowest after the dive.
    /// </summary>
    public float rSpeedAround;
    public float rSpeedMax;
    public float rSpeedMin;
    public float speedReduce;
}
