// Stands in for the company ad SDK: no ad can play; only SdkTest.AdFinishes lets one finish.
using System;
using UnityEngine;

public enum PushType
{
	Video,
	PlayVideo
}

public enum AdPlayResultCode
{
	CanNotPlay,
	CanNotPlayOfVip,
	Finished,
	NoVilide,
	NumberMax,
	Jump,
	NetError,
	NoCallBack
}

public static class GMGSDK
{
	static bool isVip;

	// callback(success, type, result, cool-down seconds) arrives on the next frame.
	public static void ShowAdAndVideo(int pos, Action<bool, PushType, AdPlayResultCode, int> callback)
	{
		AdPlayResultCode code = SdkTest.AdFinishes ? AdPlayResultCode.Finished : AdPlayResultCode.CanNotPlay;
		SdkTest.AdFinishes = false;
		Debug.Log("[SDK] ad " + pos + (isVip ? " (VIP)" : "") + ": " + code);
		SdkLoop.Post(delegate {
			if (callback != null)
			{
				callback(code == AdPlayResultCode.Finished, PushType.Video, code, 0);
			}
		});
	}

	public static void SetIsVIP(bool vip)
	{
		isVip = vip;
	}

	internal static void Reset()
	{
		isVip = false;
	}
}
