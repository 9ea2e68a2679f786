/// <summary>
/// Eight gift packs; the first, Gift_BaiYin, is the default value 0.
/// </summary>
public enum GiftBoxEnum
{
    Gift_BaiYin,
    Gift_ZZ,
    Gift_QCW,
    Gift_QJS,
    Gift_ShouChong,
    Gift_OnePercent,
    MonthlyPackage,
    Gift_SaiLuo
}
