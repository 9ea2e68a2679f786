// Stands in for the company SDK: server parameters, channel flags and player key/values.
using UnityEngine;

public static class LBaseData
{
	// No server parameters are fetched, so the caller's default stands.
	public static bool GetServerParamB(string key, bool def)
	{
		return def;
	}

	public static string GetServerParamS(string key, string def)
	{
		return def;
	}
}

// An ordinary channel, not an operator's (not China Unicom).
public static class LChannelID
{
	public static bool IsCU
	{
		get { return false; }
	}

	public static bool IsOperators
	{
		get { return false; }
	}
}

public static class LPlayerUtils
{
	public static string GetString(string key, string def)
	{
		return PlayerPrefs.GetString(key, def);
	}

	public static void Save(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
		PlayerPrefs.Save();
	}
}
