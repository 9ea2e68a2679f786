/// <summary>
/// Layer numbers and masks, the role names (in hero index order, as DataManager.GetPlayerItemId)
/// and movement limits.
/// </summary>
public static class ConstData
{
    public const int PlayerLayer = 8;
    public const int EnemyLayer = 9;
    public const int PetLayer = 10;
    public const int GroundLayer = 11;
    public const int BoardLayer = 12;
    public const int ShieldLayer = 13;

    public const int DefaultLayerMask = 1 << 0;
    public const int PlayerLayerMask = 1 << PlayerLayer;
    public const int EnemyLayerMask = 1 << EnemyLayer;
    public const int GroundLayerMask = 1 << GroundLayer;
    public const int BoardLayerMask = 1 << BoardLayer;
    public const int ShieldLayerMask = 1 << ShieldLayer;
    public const int VehicleLayerMask = 1 << 14;
    public const int BridgeLayerMask = 1 << 15;

    public static readonly string[] RoleNames = { "DiJia", "SaiLuo", "AiKeSi", "AnYingAiKeSi", "HuangJinDiJia" };

    //竖直方向最大速度
    public const float RoleMaxSpeeY = 20f;

    //背包容量
    public const int MaxEquitmentCount = 30;
}
