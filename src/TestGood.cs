/// <summary>
/// A plain good made by GameStart for testing; Register puts it in GoodManager under its id.
/// </summary>
public class TestGood : BaseGood
{
    public TestGood(int itemId) : base(itemId)
    {
    }

    /// <summary>
    /// A second good with the same id is ignored by GoodManager.
    /// </summary>
    public void Register()
    {
        GoodManager.mInstance.AddGood(this);
    }
}
