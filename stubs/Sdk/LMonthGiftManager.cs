// Stands in for the company SDK: the month gift. On sale once the game sets its charges; its purchase answers unpaid unless a test sets SdkTest.PaySucceeds.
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
	static List<int> chargeIds = new List<int>();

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
		return hasBuy || chargeIds.Count > 0;
	}

	public static bool GetIsMonthGiftHasBuy()
	{
		return hasBuy;
	}

	public static void SetMonthGiftChargeId(MonthGiftTypeEnum type, List<int> ids)
	{
		chargeIds = new List<int>(ids);
		Debug.Log("[SDK] month gift " + type + " charges " + string.Join(",", ids));
	}

	// onResult(result, isBuy) reports the month gift's state; with none on sale it reports false.
	public static void Initialize(Action<bool, bool> resultCallback, Action<MonthGiftCallbackParam> showCallback)
	{
		onResult = resultCallback;
		Report(false, false);
	}

	// Bought only when one is on sale (the charge at MonthGiftPriceUse) and a test lets purchases succeed.
	public static void OnBuyMonthGiftButtonClick()
	{
		if (chargeIds.Count == 0)
		{
			Debug.Log("[SDK] no month gift on sale");
			Report(false, false);
			return;
		}
		int chargeId = chargeIds[MonthGiftPriceUse];
		bool paid = SdkTest.PaySucceeds;
		Debug.Log("[SDK] month gift charge " + chargeId + " (" + LPaymentConfigManager.GetChargePrice(chargeId) + " RMB): " + (paid ? "bought" : "unpaid"));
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
		chargeIds = new List<int>();
	}
}
