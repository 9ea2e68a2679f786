/*
 * A payment UI hook. OnStart always declines with false, while OnShowGift chooses a purchase panel
 * for the charge id, passes it the result callback and returns true. Gift charges go to PanelGift.
 * Other charges close any open second-gift panel, then reopen it for ids 1 to 4 and 9, or open the
 * role buy panel otherwise.
 */
using System;
using UnityEngine;

public class OnStartPayListener :LOnStartPayListener {
	
	#region LOnStartPayListener implementation
	public bool OnStart (int chargeId,System.Action<bool,bool> callback )
	{
		return false;
	}
	public bool OnShowGift (int chargeId, string title, string message, System.Action<bool> callback)
	{
		LChargeItem chargeItem = LPaymentConfigManager.GetCharge (chargeId);
		Debug.Log ("====>OnStartPayListener.OnShowGift==="+chargeItem.isGift+"==chargeId==="+chargeId);

		if (chargeItem.isGift) {
			DataManager.Instance.CallMonthDel ();


			// When a kind-6 gift panel is already open, id 6 re-inits it with the callback in the
			// third argument and id 5 in the fourth; other ids change nothing here.
			if (Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelGift) != null &&
				Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelGift).GetComponent<PanelGift> ().kind == 6) {
				if (chargeId == 6) {
					DataManager.Instance.CallMonthDelForGold ();
					Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelGift).GetComponent<PanelGift> ().Init (6, null, callback, null);
				} else if (chargeId == 5) {
					DataManager.Instance.CallMonthDelForDiamond ();
					Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelGift).GetComponent<PanelGift> ().Init (6, null, null, callback);
				}
			} else {
				Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelGift);
				Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelGift).GetComponent<PanelGift> ().Init (GetKind (chargeId), null, callback, null);
			}

		} else {
			if (Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelNewSecondGiftPanel)!=null 
				&& Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelNewSecondGiftPanel).GetComponent<PanelNewSecondGiftPanel>()!=null) {
				// Closed before either panel below is opened.
				Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelNewSecondGiftPanel).GetComponent<PanelNewSecondGiftPanel>().ClosePanel();
			}
			if ((chargeId >= 1 && chargeId <= 4) || chargeId == 9) {
				Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelNewSecondGiftPanel);
				Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelNewSecondGiftPanel).GetComponent<PanelNewSecondGiftPanel> ().Init (chargeId, callback);
			} else {
				Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelNewRoleBuyPanel);
				Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelNewRoleBuyPanel).GetComponent<PanelNewRoleBuyPanel> ().Init (chargeId, callback);
			}
		}


		return true;
	}

	public void ShowLittleChargeGift(){
		Debug.Log ("====>OnStartPayListener.ShowLittleChargeGift===");
		// The small pop-up opens only if the one-percent pack has not been bought.
		if (!DataManager.Instance.isBuyOnePercent) {
			Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelXiaoTanChuang);
		}
	}

	/// <summary>
	/// Maps charge ids to PanelGift kinds, for example 15 to 1 and 5 to 4; unlisted ids give -1.
	/// </summary>
	int GetKind(int chargeId){
		int kind = -1;
		switch(chargeId){
			case 5:
				kind = 4;
				break;
			case 6:
				kind = 2;
				break;
			case 7:
				kind = 5;
				break;
			case 8:
				kind = 3;
				break;
			case 15:
				kind = 1;
				break;
			case 16:
				kind = 10;
				break;
			case 18:
				kind = 12;
			break;
		}

		return kind;
	}
	#endregion
}
