// Stands in for the company platform SDK: CD keys from cdkeys.json, a clipboard, no mail, no activity page, printed logs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public class LLogSender
{
	public void sendPlayLog(bool win, int reviveNum, float distance, int score, int useTime, int coins)
	{
		Debug.Log("[SDK log] play win=" + win + " revive=" + reviveNum + " distance=" + distance + " score=" + score + " time=" + useTime + " coins=" + coins);
	}

	public void SendPageLog(bool isPage, string oriPage, string goalPage, string beforePanel)
	{
		Debug.Log("[SDK log] page " + isPage + " " + oriPage + " -> " + goalPage + " (before " + beforePanel + ")");
	}
}

public class LAldenia
{
	const string UsedKey = "LSDK_cdkey_used_";
	const string ArchiveKey = "LSDK_archive";

	private static LAldenia instance;
	public static LAldenia Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new LAldenia();
			}
			return instance;
		}
	}

	public LLogSender logSender = new LLogSender();
	internal string clipboard = string.Empty;

	// The stand-in's services answer locally, so they are always reachable.
	public bool IsHaveInternet
	{
		get { return true; }
	}

	// A code listed in cdkeys.json and not yet redeemed: its "type_itemId_count" entries are granted
	// (type 1: items, through the SDK's delivery), and callback(true, {"data":[...]}) follows on the
	// next frame; any other code answers (false, "").
	public void GetCDKeyData(string cdk, Action<bool, string> callback)
	{
		string code = (cdk ?? string.Empty).Trim();
		List<string> entries = LookUpCDKey(code);
		if (entries != null && PlayerPrefs.GetInt(UsedKey + code, 0) == 0)
		{
			PlayerPrefs.SetInt(UsedKey + code, 1);
			PlayerPrefs.Save();
		}
		else
		{
			entries = null;
		}
		Debug.Log("[SDK] CD key " + code + (entries == null ? ": invalid" : ": " + string.Join(",", entries)));
		SdkLoop.Post(delegate {
			if (entries != null)
			{
				foreach (string entry in entries)
				{
					string[] parts = entry.Split('_');
					if (parts.Length == 3 && parts[0] == "1")
					{
						LJoymeng.Deliver(int.Parse(parts[1]), int.Parse(parts[2]));
					}
				}
			}
			if (callback != null)
			{
				callback(entries != null, entries == null ? string.Empty : JsonSerializer.Serialize(new Dictionary<string, List<string>> { { "data", entries } }));
			}
		});
	}

	static List<string> LookUpCDKey(string code)
	{
		using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "cdkeys.json"))))
		{
			JsonElement list;
			if (code.Length == 0 || !doc.RootElement.TryGetProperty(code, out list))
			{
				return null;
			}
			List<string> entries = new List<string>();
			foreach (JsonElement e in list.EnumerateArray())
			{
				entries.Add(e.GetString());
			}
			return entries;
		}
	}

	public void GetClipboardContent(Action<string> callback)
	{
		if (callback != null)
		{
			callback(clipboard);
		}
	}

	public bool IsPackageInstalled(string packageName)
	{
		return false;
	}

	public void OpenApp(string packageName)
	{
		Debug.Log("[SDK] app not installed: " + packageName);
	}

	public void OpenKefu()
	{
		Debug.Log("[SDK] no customer service");
	}

	// There is no mail, so the listener is never told of any.
	public void SetMailCountListener(Action<int> listener)
	{
	}

	public void ShowMailDialog(string type)
	{
		Debug.Log("[SDK] no mail (" + type + ")");
	}

	// No activity page: false (not shown).
	public bool ShowActivityPage(bool force)
	{
		return false;
	}

	// Keeps the uploaded archive locally and answers (true, archive) on the next frame.
	public void GameArchive(string data, Action<bool, string> callback)
	{
		PlayerPrefs.SetString(ArchiveKey, data);
		PlayerPrefs.Save();
		SdkLoop.Post(delegate {
			if (callback != null)
			{
				callback(true, data);
			}
		});
	}

	internal static void Reset()
	{
		if (instance != null)
		{
			instance.clipboard = string.Empty;
		}
	}
}
