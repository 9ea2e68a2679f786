/// <summary>
/// A chapter's drops (ConfigData.levelProduceConfigData[chapter][chapter + 1]): produces on the
/// first clear, produces2 on a repeat or sweep; entries "itemId,0,min,max,probability" separated by ';'.
/// </summary>
public class StageProduce_Data
{
    public string produces;
    public string produces2;
}
