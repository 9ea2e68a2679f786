// Stands in for the company SDK: billing. Purchases answer unpaid unless a test sets SdkTest.PaySucceeds.
using System;
using UnityEngine;

public enum PayResultCode
{
	RESULT_CODE_SUCCESS = 0,
	Success = 0,
	PAY_SUCCESS = 0,
	RESULT_CODE_FAIL = 1,
	RESULT_CODE_CANCEL = 2
}

public class PayResult
{
	public PayResultCode code;
}

// The game's purchase dialogs, set through LPayment.SetPaymentListener (the game implements it in OnStartPayListener).
public interface LOnStartPayListener
{
	bool OnStart(int chargeId, Action<bool, bool> callback);
	bool OnShowGift(int chargeId, string title, string message, Action<bool> callback);
	void ShowLittleChargeGift();
}

// The operator billing part: an ordinary channel, no operator card, music on.
public class LPaySDK
{
	public bool IsSpecialUser;
	public bool IsCMCard;
	public bool IsCUCard;
	bool mobileNet;

	public bool IsOpenMusic()
	{
		return true;
	}

	public void SetMobileNet(bool on)
	{
		mobileNet = on;
		Debug.Log("[SDK] mobile net " + (mobileNet ? "on" : "off"));
	}

	public void InitOperator()
	{
		Debug.Log("[SDK] no operator billing on this channel");
	}

	public string GetHelp()
	{
		return LPaymentConfigManager.GetText("help");
	}

	public string GetAbout()
	{
		return LPaymentConfigManager.GetText("about");
	}

	public bool HaveMoreGame()
	{
		return false;
	}

	public void StartMoreGame()
	{
		Debug.Log("[SDK] no more-games page");
	}
}

public class LPayment
{
	private static LPayment instance;
	public static LPayment Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new LPayment();
			}
			return instance;
		}
	}

	public LPaySDK paySDK = new LPaySDK();
	internal LOnStartPayListener listener;

	public void SetPaymentListener(LOnStartPayListener payListener)
	{
		listener = payListener;
	}

	public bool IsNeedShowMonthGiftUI(float money)
	{
		return LMonthGiftManager.GetHasMonthGift() && !LMonthGiftManager.GetIsMonthGiftHasBuy();
	}

	// The listener may take the purchase over (OnStart) or show its buy dialog (OnShowGift), whose answer
	// starts the payment; a cancel or an unpaid payment answers callback with a non-success code.
	public void StartBuyItem(int itemId, int count, Action<PayResult, int, int> callback, LogData logData, bool silent, bool checkMonth)
	{
		int chargeId = LPaymentConfigManager.GetChargeId(itemId);
		bool paid = false;
		Action<bool> confirm = delegate(bool buy) {
			if (paid)
			{
				return;
			}
			PayResultCode code = !buy ? PayResultCode.RESULT_CODE_CANCEL : SdkTest.PaySucceeds ? PayResultCode.RESULT_CODE_SUCCESS : PayResultCode.RESULT_CODE_FAIL;
			paid = code == PayResultCode.RESULT_CODE_SUCCESS;
			Debug.Log("[SDK] pay item " + itemId + " x" + count + " charge " + chargeId + ": " + code);
			SdkLoop.Post(delegate {
				if (code == PayResultCode.RESULT_CODE_SUCCESS)
				{
					LJoymeng.Deliver(itemId, count);
				}
				if (callback != null)
				{
					callback(new PayResult { code = code }, chargeId, count);
				}
			});
		};
		if (listener != null && LPaymentConfigManager.GetCharge(chargeId) != null)
		{
			if (listener.OnStart(chargeId, delegate(bool buy, bool unused) { confirm(buy); }))
			{
				return;
			}
			if (listener.OnShowGift(chargeId, string.Empty, string.Empty, confirm))
			{
				return;
			}
		}
		confirm(true);
	}
}
