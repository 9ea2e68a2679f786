/*
 * A lazily created singleton that forwards play-result and page logs to LAldenia's log sender,
 * filling the revive count and play time from DataManager.
 */
using UnityEngine;

public class Logment {

	private static Logment mInstance = null;
	public static Logment Instance
	{
		get
		{
			if (mInstance == null) 
			{
				mInstance = new Logment();
			}
			return mInstance;
		}
	}

	public void SetDeathLog(bool beWin, int getCoins){
		// The two-argument overload reports a distance of 0.
		SetDeathLog(beWin, getCoins, 0);
	}

	public void SetDeathLog(bool beWin, int getCoins, float distance){
		LAldenia.Instance.logSender.sendPlayLog( beWin, DataManager.Instance.curReviveNum, distance, 0, (int)DataManager.Instance.passGameUseTime, getCoins);
	}

	public void SetPageLog(bool isPage, string oriPage, string goalPage, string beforePanel)
	{
		LAldenia.Instance.logSender.SendPageLog(isPage, oriPage, goalPage, beforePanel);
	}

}
