// Stands in for the company SDK: log records handed along with item uses and purchases.
public enum LPayReason
{
	LPR_BUY,
	LPR_USE
}

public class LogData
{
	public static LogData Get(LPayReason reason, int itemId, int count, int pageId)
	{
		return new LogData();
	}
}

public class LLogPageManager
{
	private static LLogPageManager instance;
	public static LLogPageManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new LLogPageManager();
			}
			return instance;
		}
	}

	// No page is tracked by the stand-in's logger.
	public int TopPageId
	{
		get { return 0; }
	}
}
