/*
 * Lists the reloadable tables that LoadXml loads in order; it holds only BaseXml<TestXml>'s
 * singleton.
 */
using System.Collections.Generic;

public class XmlObjects : Singleton<XmlObjects>
{
    public List<IReloadable> list;
    public XmlObjects()
    {
        List<IReloadable> ret = new List<IReloadable>();
        ret.Add(BaseXml<TestXml>.mInstance);
        list = ret;
    }
}
