/// <summary>
/// Values of DataManager.controlKind: 1 is the forward pad, 2 the cross pad (0 means none chosen
/// yet and plays as 1).
/// </summary>
public static class EnumControllerType
{
    public const int Complex = 1;
    public const int Simple = 2;
}
