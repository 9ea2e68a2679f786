/// <summary>
/// Hero rows of ConfigData.roleConfigData (0 DiJia, 1 SaiLuo, 2 AiKeSi, 3 AnYingAiKeSi, 4 HuangJinDiJia).
/// </summary>
public enum RolesId
{
    X = 2,
    GoldDiJia = 4
}
