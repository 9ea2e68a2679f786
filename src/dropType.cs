/// <summary>
/// Two drop kinds, with PetSuipian set to 0 and ZuanShi set to 1.
/// </summary>
public enum dropType
{
    PetSuipian = 0,
    ZuanShi = 1,
}
