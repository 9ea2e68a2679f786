// Stands in for the company SDK: its start-up, the channel id and the game's registered handler.
using System;

public enum LOpenLevelType
{
	LET_FIRST,
	LET_ADD,
	LET_REWARD
}

// What the SDK asks of the game (the game implements it in DefaultSDKInfImpl).
public interface LSDKInf
{
	bool ChangeItemCount(int itemId, int count, bool isBasicDataAlreadyChanged);
	int GetGameLevel(bool isMaxLevel);
	void OpenLevel(int levelCount, LOpenLevelType type);
	void ShowAlertTip(string tip);
	void UpgradeItem(int itemId, int changeLevel, bool isBasicDataAlreadyChanged);
	string getPackageData();
	void OnConfirmBuyCurrenty(int itemId, int count, int chargeId, float moeny, Action<bool> callback);
	void RegisterItemCountChanged(Action<int, int, LogData> callback);
	void OnGotServerItemReward(string serverData);
}

public class LJoymeng
{
	const string ChannelId = "1";

	private static LJoymeng instance;
	public static LJoymeng Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new LJoymeng();
			}
			return instance;
		}
	}

	static Action onInit;
	static bool initialized;
	internal static LSDKInf sdkInf;

	// The SDK initialises itself on the first frame after the app starts and then raises OnInit once;
	// a handler added after that is called at once.
	public static event Action OnInit
	{
		add
		{
			if (initialized)
			{
				value();
				return;
			}
			onInit += value;
			SdkLoop.Post(Initialize);
		}
		remove
		{
			onInit -= value;
		}
	}

	static void Initialize()
	{
		if (initialized)
		{
			return;
		}
		initialized = true;
		Action handlers = onInit;
		onInit = null;
		UnityEngine.Debug.Log("[SDK] initialised, channel " + ChannelId);
		if (handlers != null)
		{
			handlers();
		}
	}

	public string getChannelID()
	{
		return ChannelId;
	}

	public void RegisterSDKInf(LSDKInf inf)
	{
		sdkInf = inf;
	}

	// Delivers goods as the SDK does: its own item table first, then the game is told.
	internal static void Deliver(int itemId, int count)
	{
		LItemManager.Instance.AddItem(itemId, count);
		if (sdkInf != null)
		{
			sdkInf.ChangeItemCount(itemId, count, true);
		}
	}

	internal static void Reset()
	{
		onInit = null;
		initialized = false;
		sdkInf = null;
	}
}
