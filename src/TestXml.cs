/// <summary>
/// The sample table XmlObjects lists; it keeps BaseXml's LoadData, which reads nothing.
/// </summary>
public class TestXml : BaseXml<TestXml>
{
}
