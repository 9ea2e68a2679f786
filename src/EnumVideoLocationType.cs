/// <summary>
/// Video-ad positions passed to DataManager.OnVideoGiftPackgeClick; the hero screen's appointed
/// video uses -2.
/// </summary>
public static class EnumVideoLocationType
{
    public const int DoubleAward = -1;
}
