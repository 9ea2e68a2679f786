/// <summary>
/// A gift pack's contents (ConfigData.giftConfigData[gift]): "itemId,count" entries separated by ';'.
/// </summary>
public class GiftData
{
    public string awards;
}
