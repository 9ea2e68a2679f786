/// <summary>
/// Role gift pages of PanelNewRoleBuyPanel: 0 超越, 1 闪电, 2 闪耀, 3 圣兽, 4 海帕, 5 赛罗.
/// </summary>
public enum EnumRoleType
{
    Aiksi = 0,
    Ouboer = 1,
    Diga = 2,
    Zeofei = 3,
    Haipađimen = 4,
    Sailuo = 5
}
