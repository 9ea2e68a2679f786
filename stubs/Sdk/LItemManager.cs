// Stands in for the company SDK: the item store, counts per item id kept in PlayerPrefs.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public enum ItemEnum
{
	kCOIN = 1,
	kDIAMOND = 2
}

public class LItem
{
	public int Count;
}

public class LItemManager
{
	internal const string CountChangeEventName = "LItemCountChangeEvent";
	const string CountKey = "LSDK_item_";
	const string IdsKey = "LSDK_item_ids";
	const string SyncKey = "LSDK_sync_";

	private static LItemManager instance;
	public static LItemManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new LItemManager();
			}
			return instance;
		}
	}

	public LItem GetItem(int id)
	{
		return new LItem { Count = PlayerPrefs.GetInt(CountKey + id, 0) };
	}

	public void AddItem(ItemEnum id, int num)
	{
		AddItem((int)id, num);
	}

	public void AddItem(int id, int num)
	{
		SetCount(id, GetItem(id).Count + num);
	}

	// Refuses (false, nothing spent) when fewer than num are held.
	public bool UseItem(int id, int num, LogData logData)
	{
		int count = GetItem(id).Count;
		if (num < 0 || count < num)
		{
			return false;
		}
		SetCount(id, count - num);
		return true;
	}

	// The game reports an item it changed on its own side; the SDK records it in its base table.
	public void SynchronizeItem(int id, int value, int flag)
	{
		PlayerPrefs.SetString(SyncKey + id, value + "," + flag);
		PlayerPrefs.Save();
		Debug.Log("[SDK] synchronize item " + id + ": " + value + "," + flag);
	}

	// {"itemId":count,...} for every item the store has held.
	public string GetItemDataString()
	{
		StringBuilder sb = new StringBuilder("{");
		foreach (int id in Ids())
		{
			if (sb.Length > 1)
			{
				sb.Append(',');
			}
			sb.Append('"').Append(id).Append("\":").Append(GetItem(id).Count);
		}
		return sb.Append('}').ToString();
	}

	List<int> Ids()
	{
		List<int> ids = new List<int>();
		foreach (string s in PlayerPrefs.GetString(IdsKey, string.Empty).Split(','))
		{
			int id;
			if (int.TryParse(s, out id))
			{
				ids.Add(id);
			}
		}
		return ids;
	}

	// Stores the new count and raises LItemCountChangeEvent with nums = the change (new - old).
	void SetCount(int id, int count)
	{
		int old = GetItem(id).Count;
		if (count == old)
		{
			return;
		}
		List<int> ids = Ids();
		if (!ids.Contains(id))
		{
			ids.Add(id);
			PlayerPrefs.SetString(IdsKey, string.Join(",", ids));
		}
		PlayerPrefs.SetInt(CountKey + id, count);
		PlayerPrefs.Save();
		LGameEventDispatcher.dispatchEvent(CountChangeEventName, this, new LItemCountChangeEvent { itemId = id, nums = count - old });
	}
}
