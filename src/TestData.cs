/// <summary>
/// Plain record of public fields, so ReadXML&lt;TestData&gt; can fill each one from the XML
/// attribute with the same name.
/// </summary>
public class TestData
{
    public int itemId;
    public string name;
    public int count;
    public int level;
    public int maxLevel;
    public int mainType;
    public int subType;
    public int price;
    public int overlayNum;
    public string description;
    public float effect;
    public string icon;
}
