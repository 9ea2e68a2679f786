// Stands in for the company SDK: the platform instance (exit, pause).
using UnityEngine;

public class LSDKInstance
{
	public void ExitGame()
	{
		Debug.Log("[SDK] exit game");
	}

	public void OnGamePause()
	{
		Debug.Log("[SDK] game paused");
	}
}

public class LSDKManager
{
	private static LSDKManager instance;
	public static LSDKManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new LSDKManager();
			}
			return instance;
		}
	}

	public LSDKInstance sdkInstance = new LSDKInstance();
}
