/// <summary>
/// Every value is explicit and negative: -1 down to -5, plus -101 and -201.
/// </summary>
public enum VedioWatchPos
{
    ReviveVideo = -101,
    ShopVideo = -1,
    SelectAotemanVideo = -2,
    GoldTanChuanVideo = -3,
    DiamondTanChuanVideo = -4,
    FragmentTanChuanVideo = -5,
    SuccessVideo = -201,
}
