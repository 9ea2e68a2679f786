/// <summary>
/// Used as PanelGetNew's tip index; a diamond purchase shows tip 1, as the other diamond buys pass 1.
/// </summary>
public enum PayType
{
    diamond = 1
}
