/// <summary>
/// A data table that LoadXml can (re)load.
/// </summary>
public interface IReloadable
{
    void LoadData();
}
