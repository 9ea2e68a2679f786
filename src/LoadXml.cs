/// <summary>
/// Calls LoadData on each IReloadable in XmlObjects' list, in list order.
/// </summary>
public class LoadXml : Singleton<LoadXml>
{
    public void LoadAllXml()
    {
        for (int i = 0; i < XmlObjects.mInstance.list.Count; i ++ )
        {
            XmlObjects.mInstance.list[i].LoadData();
        }
    }
}
