/// <summary>
/// Screen-ad positions passed to DataManager.OpenScreenAdvertisement. The failure screen adds the
/// chapter index to Ad_Critical, as the success screen adds it to 101.
/// </summary>
public static class AdvertisingType
{
    public const int Ad_Critical = 201;
}
