/// <summary>
/// Reward kinds of achievements; DataManager.GetUseItemId maps each to its ItemIdEnum.
/// </summary>
public enum ItemType
{
    Gold,
    Diamond,
    Crystal,
    StarDust,
    GeMoLaFragment,
    XiePaDunFragment,
    BaLaMuFragment,
    ShiZiXingJiaLuMuFragment
}
