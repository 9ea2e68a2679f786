// Stands in for the company SDK: the month gift. None is on sale; only a test's SdkTest.MonthGiftOnSale or MonthGiftResult makes one.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum MonthGiftTypeEnum
{
	RMB,
	cU_VIP_Diamond,
	kSECONDMONTHGIFT
}

public enum MonthGiftStatusType
{
	cU_kGS_HasNotBuy,
	cU_kGS_NotGet,
	cU_kGS_HasGet
}

public class MonthGiftCallbackParam
{
	public int pageId;
	public bool isGiftCharge;
	public string title;

	// The player's answer on the game's month gift page; a yes starts the month gift purchase.
	public void OnPlayerCallback(bool buy)
	{
		if (buy)
		{
			LMonthGiftManager.OnBuyMonthGiftButtonClick();
		}
	}
}

public static class LMonthGiftManager
{
	static Action<bool, bool> onResult;
	static bool hasBuy;

	// An ordinary channel's month gift is the RMB one, at its first price.
	public static MonthGiftTypeEnum MonthGiftType
	{
		get { return MonthGiftTypeEnum.RMB; }
	}

	public static int MonthGiftPriceUse
	{
		get { return 0; }
	}

	public static MonthGiftStatusType MonthGiftStatus
	{
		get { return hasBuy ? MonthGiftStatusType.cU_kGS_HasGet : MonthGiftStatusType.cU_kGS_HasNotBuy; }
	}

	public static bool GetHasMonthGift()
	{
		return hasBuy || SdkTest.MonthGiftOnSale;
	}

	public static bool GetIsMonthGiftHasBuy()
	{
		return hasBuy;
	}

	public static void SetMonthGiftChargeId(MonthGiftTypeEnum type, List<int> ids)
	{
		Debug.Log("[SDK] month gift " + type + " charges " + string.Join(",", ids));
	}

	// onResult(result, isBuy) reports the month gift's state; with none on sale it reports false.
	public static void Initialize(Action<bool, bool> resultCallback, Action<MonthGiftCallbackParam> showCallback)
	{
		onResult = resultCallback;
		Report(false, false);
	}

	// Bought only when one is on sale and a test lets purchases succeed.
	public static void OnBuyMonthGiftButtonClick()
	{
		bool paid = SdkTest.MonthGiftOnSale && SdkTest.PaySucceeds;
		Debug.Log(hasBuy || SdkTest.MonthGiftOnSale ? "[SDK] month gift " + (paid ? "bought" : "unpaid") : "[SDK] no month gift on sale");
		Report(paid, paid);
	}

	internal static void Report(bool result, bool isBuy)
	{
		if (result)
		{
			hasBuy = true;
		}
		Action<bool, bool> callback = onResult;
		SdkLoop.Post(delegate {
			if (callback != null)
			{
				callback(result, isBuy);
			}
		});
	}

	internal static void Reset()
	{
		onResult = null;
		hasBuy = false;
	}
}
