public class BaseGood
{
	/// <summary>
	/// 物品类型
	/// </summary>
	public GoodType type;
	
	/// <summary>
	/// 物品Id
	/// </summary>
	/// <value>The m item identifier.</value>
	private int itemId;
	public int mItemId
	{
		get{ return itemId; }
		private set{itemId = value;}
	}

    public string IconName;

    /// <summary>
	/// 物品价格
	/// </summary>
	private int price;
	public int mPrice
	{
		get { return price; }
	}

	
	/// <summary>
	/// 物品等级
	/// </summary>
	private int level;
	public int mLevel
	{
		get{ return this.level; }
		set{level = value;}
	}

	/// <summary>
	/// 最大等级
	/// </summary>
	private int maxLevel;
	public int mMaxLevel
	{
		get{ return this.maxLevel; }
	}
	
	public BaseGood(int itemId)
	{
		mItemId = itemId;
	}
	/// <summary>
	/// Leaves mItemId at 0; only the other constructor sets it.
	/// </summary>
	public BaseGood()
	{
	}

	/// <summary>
	/// Both hooks do nothing here; derived goods supply the behaviour.
	/// </summary>
	public virtual void UseGood(int count){}

	public virtual void AddGood(int count){}
}
