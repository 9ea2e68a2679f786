/*
 * Drives one entry of the shop panel: each ShopItem gets an itemId, a buy Button and an effect
 * object in the Inspector, and a click travels through OnButtonClick into OnClickBuy, which
 * switches on itemId. Currency items first call an Android Java helper's getBlack and stop with a
 * toast when it returns 0. Otherwise they add the amount through Payment, show it with
 * DataManager.AwardGetShow, then call End and BuyEffect. Gift and VIP items open PanelGift instead
 * and pass it End as a callback. UpdateDisplay runs on enable and from End, and hides entries
 * whose offer no longer applies according to DataManager state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour {
	public Image imgItem;
	/// <summary>
	/// Selects the branch in both OnClickBuy and UpdateDisplay; a value with no case makes a click
	/// or a refresh do nothing.
	/// </summary>
	public ItemIdEnum itemId;
	public Button btnBuy;

	/// <summary>
	/// Turned on by BuyEffect after a currency grant and turned off again by its scheduled
	/// callback.
	/// </summary>
	public GameObject objBuyEffect;

	/// <summary>
	/// Reused list passed to DataManager.AwardGetShow. Most grant branches clear it and add one
	/// entry before showing it. The OnePercentLiBao branch instead points it at a list taken from
	/// DataManager.giftDataConfig.
	/// </summary>
	List<itemGet> itemGetNews = new List<itemGet>();
	void Start () {
		// Sends btnBuy clicks through EventTriggerListener to OnButtonClick.
		EventTriggerListener.Get(btnBuy.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
	}
	void OnEnable()
	{
		// Visibility is refreshed first, so a reactivated entry whose offer no longer applies is
		// hidden again at once. The label code below still runs for it.
		UpdateDisplay();
		// Each label branch is chosen by the GameObject's name, not by itemId. It writes padding
		// spaces, a count read from PlayerPrefs and a fixed suffix into Button/num; for example, a
		// stored 3 on the Gold20000 object gives "    3/5 领取". If the Button/num child is missing,
		// the chained calls throw.
		if (name.Equals("Gold20000"))
		{
			
			gameObject.transform.FindChild("Button/num").gameObject.transform.GetComponent<Text>().text = "";
			gameObject.transform.FindChild("Button/num").gameObject.transform.GetComponent<Text>().text = "    " + PlayerPrefs.GetInt("zjzvideotiems", 0) + "/5 领取";
		}
		if (name.Equals("Gold65000"))
		{
			
			gameObject.transform.FindChild("Button/num").gameObject.transform.GetComponent<Text>().text = "";
			gameObject.transform.FindChild("Button/num").gameObject.transform.GetComponent<Text>().text = "     " + PlayerPrefs.GetInt("zjzvideotiems", 0) + "/10 领取";
		}
		if (name.Equals("Gold150000"))
		{
			gameObject.transform.FindChild("Button/num").gameObject.transform.GetComponent<Text>().text = "";
			gameObject.transform.FindChild("Button/num").gameObject.transform.GetComponent<Text>().text = "      " + PlayerPrefs.GetInt("zjzvideotiems", 0) + "/15 领取";
		}
		if (name.Equals("Diamond165"))
		{
			
			gameObject.transform.FindChild("Button/num").gameObject.transform.GetComponent<Text>().text = "";
			gameObject.transform.FindChild("Button/num").gameObject.transform.GetComponent<Text>().text = "    " + PlayerPrefs.GetInt("zjzvideotiems", 0) + "/8 领取";
		}
		if (name.Equals("Diamond715"))
		{
			
			gameObject.transform.FindChild("Button/num").gameObject.transform.GetComponent<Text>().text = "";
			gameObject.transform.FindChild("Button/num").gameObject.transform.GetComponent<Text>().text = "     "+ PlayerPrefs.GetInt("zjzvideotiems", 0) + "/16 领取";
		}
		if (name.Equals("Diamond1500"))
		{
			
			gameObject.transform.FindChild("Button/num").gameObject.transform.GetComponent<Text>().text = "";
			gameObject.transform.FindChild("Button/num").gameObject.transform.GetComponent<Text>().text = "      " + PlayerPrefs.GetInt("zjzvideotiems", 0) + "/24 领取";
		}
	}
	private void OnButtonClick(GameObject go, object _args, params object[] _params)
	{
		// Acts only when the event source is the buy button, so any other object routed to this
		// handler is ignored.
		if (go == btnBuy.gameObject)
		{
			OnClickBuy();
		}
	}
	public void OnClickBuy()
	{
		ItemIdEnum itemEnum = itemId;

		Debug.Log("====>ShopItem.OnClickBuy==="+ itemEnum);
		// Grant branches end with End and then BuyEffect, and gift branches hand End to PanelGift.
		// The month gift and ShiZiXingJiaLuMu branches call neither.
		switch (itemEnum)
		{
			case ItemIdEnum.JinBi10000:

                try
                {
					// A new AndroidJavaClass is created for each call. A return of 0 shows a toast
					// with the watched count and leaves the method without granting anything. Any
					// exception inside the try, including one from the toast call, is swallowed,
					// and the grant below then goes ahead.
					int iAd = new AndroidJavaClass("com.selrobex.KdTool").CallStatic<int>("getBlack");
					if (iAd == 0)
					{
                        new AndroidJavaClass("com.selrobex.KdTool").CallStatic("toast", "观看视频广告次数不足5次,当前已观看" + PlayerPrefs.GetInt("zjzvideotimes", 0) + "次,暂不可领取");
                        return;
                    }
                }
                catch
                {
                }
						// Adds 20000 JinBi through Payment, then builds a one-entry list with the
						// same amount for the reward popup.
						Payment.Instance.AddItem(ItemIdEnum.JinBi, 20000);
						itemGetNews.Clear();
						itemGet iG = new itemGet();
						iG.itemEnum = ItemIdEnum.JinBi;
						iG.cnt = 20000;
						itemGetNews.Add(iG);
						DataManager.Instance.AwardGetShow(itemGetNews);
						// End refreshes this item and the whole PanelShop before the effect is
						// shown.
						End();
						BuyEffect();
				break;
            
            case ItemIdEnum.JinBi50000:

                try
                {
					int iAd = new AndroidJavaClass("com.selrobex.KdTool").CallStatic<int>("getBlack");
					if (iAd == 0)
					{
                        new AndroidJavaClass("com.selrobex.KdTool").CallStatic("toast", "观看视频广告次数不足10次,当前已观看" + PlayerPrefs.GetInt("zjzvideotimes", 0) + "次,暂不可领取");
                        return;
                    }
                }
                catch
                {
                }

						// Same flow as the case above with 65000 JinBi; the toast threshold and
						// the Gold65000 label both use 10.
						Payment.Instance.AddItem(ItemIdEnum.JinBi, 65000);
						itemGetNews.Clear();
						itemGet iG65000 = new itemGet();
						iG65000 = new itemGet();
						iG65000.itemEnum = ItemIdEnum.JinBi;
						iG65000.cnt = 65000;
						itemGetNews.Add(iG65000);
						DataManager.Instance.AwardGetShow(itemGetNews);
						End();
						BuyEffect();
				break;
            case ItemIdEnum.ZuanShi288:

                try
                {
					int iAd = new AndroidJavaClass("com.selrobex.KdTool").CallStatic<int>("getBlack");
					if (iAd == 0)
					{
                        new AndroidJavaClass("com.selrobex.KdTool").CallStatic("toast", "观看视频广告次数不足8次,当前已观看" + PlayerPrefs.GetInt("zjzvideotimes", 0) + "次,暂不可领取");
                        return;
                    }
                }
                catch
                {
                }
                        // Adds 165 ZuanShi, with the 8-view threshold that the Diamond165 label
                        // also shows.
                        Payment.Instance.AddItem(ItemIdEnum.ZuanShi, 165);
                        itemGetNews.Clear();
                        itemGet iG165 = new itemGet();
                        iG165 = new itemGet();
                        iG165.itemEnum = ItemIdEnum.ZuanShi;
                        iG165.cnt = 165;
                        itemGetNews.Add(iG165);
                        DataManager.Instance.AwardGetShow(itemGetNews);
                        End();
                        BuyEffect();
                break;
            case ItemIdEnum.ZuanShi888:

                try
                {
					int iAd = new AndroidJavaClass("com.selrobex.KdTool").CallStatic<int>("getBlack");
					if (iAd == 0)
					{
                        new AndroidJavaClass("com.selrobex.KdTool").CallStatic("toast", "观看视频广告次数不足16次,当前已观看" + PlayerPrefs.GetInt("zjzvideotimes", 0) + "次,暂不可领取");
                        return;
                    }
                }
                catch
                {
                }
						// Adds 715 ZuanShi; the threshold of 16 matches the Diamond715 label.
						Payment.Instance.AddItem(ItemIdEnum.ZuanShi, 715);
						itemGetNews.Clear();
						itemGet iG715 = new itemGet();
						iG715 = new itemGet();
						iG715.itemEnum = ItemIdEnum.ZuanShi;
						iG715.cnt = 715;
						itemGetNews.Add(iG715);
						DataManager.Instance.AwardGetShow(itemGetNews);
						End();
						BuyEffect();
				break;
            case ItemIdEnum.QuanJueSeLiBao:
                // Opens the gift panel, then fetches its PanelGift component and calls Init with 5
                // and End. This method grants nothing here, so this entry and the shop are
                // refreshed only when PanelGift invokes End.
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGift);
                Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGift).GetComponent<PanelGift>().Init(5, End);
                break;
            case ItemIdEnum.ChongWuDaLiBao:
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGift);
                Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGift).GetComponent<PanelGift>().Init(3, End);
                break;
            case ItemIdEnum.ShouChongLiBao:
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGift);
                Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGift).GetComponent<PanelGift>().Init(1, End);
                break;

            case ItemIdEnum.OnePercentLiBao:
                Debug.Log("====>ShopItem.OnClickBuy=OnePercentLiBao==");
               
                        // itemGetNews now refers to the config list itself. Each entry is added
                        // through DataManager.AddGameItem rather than Payment. The bought flag is
                        // then set and saved, so the UpdateDisplay run by End hides this offer.
                        itemGetNews=DataManager.Instance.giftDataConfig[5];
                        for (int j = 0; j < itemGetNews.Count; j++)
                        {
                            DataManager.Instance.AddGameItem(itemGetNews[j].itemEnum, itemGetNews[j].cnt);
                        }
                        DataManager.Instance.isBuyOnePercent = true;

                        DataManager.Instance.AwardGetShow(itemGetNews);
                        DataManager.Instance.SetSaveData();
                        End();

                break;

            case ItemIdEnum.MonthForCM:
            case ItemIdEnum.MonthForCUVIP:
            case ItemIdEnum.MonthForCUJinPai:
            case ItemIdEnum.MonthForCUBoJin:
                // Month gifts are handled entirely by LMonthGiftManager; this method calls neither
                // End nor BuyEffect for them.
                LMonthGiftManager.OnBuyMonthGiftButtonClick();
                break;

            // Clicking these two items does nothing, and UpdateDisplay has no hiding rule for
            // them.
            case ItemIdEnum.ShiZiXingJiaLuMu:
            case ItemIdEnum.ShiZiXingJiaLuMuSuiPian:
                
                break;

            case ItemIdEnum.HuangJinVIP:
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGift);
                Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGift).GetComponent<PanelGift>().Init(4, End);
                break;
            case ItemIdEnum.BaiYinVIP:

                        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGift);
                        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGift).GetComponent<PanelGift>().Init(2, End);
                break;
            case ItemIdEnum.SaiLuoGift:
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGift);
                Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGift).GetComponent<PanelGift>().Init(12, End);
                break;
            case ItemIdEnum.JinBi150000:

                try
                {
					int iAd = new AndroidJavaClass("com.selrobex.KdTool").CallStatic<int>("getBlack");
					if (iAd == 0)
					{
                        new AndroidJavaClass("com.selrobex.KdTool").CallStatic("toast", "观看视频广告次数不足15次,当前已观看" + PlayerPrefs.GetInt("zjzvideotimes", 0) + "次,暂不可领取");
                        return;
                    }
                }
                catch
                {
                }

						// Adds 150000 JinBi, with threshold 15 as in the Gold150000 label.
						Payment.Instance.AddItem(ItemIdEnum.JinBi, 150000);
						itemGetNews.Clear();
						itemGet iG150000 = new itemGet();
						iG150000 = new itemGet();
						iG150000.itemEnum = ItemIdEnum.JinBi;
						iG150000.cnt = 150000;
						itemGetNews.Add(iG150000);
						DataManager.Instance.AwardGetShow(itemGetNews);
						End();
						BuyEffect();
				break;
            case ItemIdEnum.ZuanShi1500:

                try
                {
					int iAd = new AndroidJavaClass("com.selrobex.KdTool").CallStatic<int>("getBlack");
					if (iAd == 0)
					{
                        new AndroidJavaClass("com.selrobex.KdTool").CallStatic("toast", "观看视频广告次数不足24次,当前已观看" + PlayerPrefs.GetInt("zjzvideotimes", 0) + "次,暂不可领取");
                        return;
                    }
                }
                catch
                {
                }
                        // Adds 1500 ZuanShi, with threshold 24 as in the Diamond1500 label.
                        Payment.Instance.AddItem(ItemIdEnum.ZuanShi, 1500);
                        itemGetNews.Clear();
                        itemGet iG1500 = new itemGet();
                        iG1500 = new itemGet();
                        iG1500.itemEnum = ItemIdEnum.ZuanShi;
                        iG1500.cnt = 1500;
                        itemGetNews.Add(iG1500);
                        DataManager.Instance.AwardGetShow(itemGetNews);
                        End();
                        BuyEffect();
                break;
      
                case ItemIdEnum.ShopVideoCoin:
					Debug.Log("====>ShopItem.OnCLickBuy===shopVideoCoin=");

                    try
                    {
 						// For the repeatable video rewards, a 0 from getBlack shows a no-ad toast
 						// instead of a count message.
 						int iAd = new AndroidJavaClass("com.selrobex.KdTool").CallStatic<int>("getBlack");
						if (iAd == 0)
						{
                            new AndroidJavaClass("com.selrobex.KdTool").CallStatic("toast", "暂无广告");
                            return;
                        }
                    }
                    catch
                    {
                    }

                    Payment.Instance.AddItem(ItemIdEnum.JinBi, 2000);
                    // The shop video counter lives on DataManager and is written to PlayerPrefs
                    // under the same key name right after each increment. Here End and BuyEffect
                    // run before the reward popup, the reverse of the fixed-currency cases.
                    DataManager.Instance.curShopJinBiVideoCnt++;
                    PlayerPrefs.SetInt("curShopJinBiVideoCnt", DataManager.Instance.curShopJinBiVideoCnt);
                    End();
                    BuyEffect();
                    itemGetNews.Clear();
                    itemGet iG1 = new itemGet();
                    iG1 = new itemGet();
                    iG1.itemEnum = ItemIdEnum.JinBi;
                    iG1.cnt = 2000;
                    itemGetNews.Add(iG1);
                    DataManager.Instance.AwardGetShow(itemGetNews);

                    break;

			case ItemIdEnum.ShopVideoDiamond:
				Debug.Log("====>ShopItem.OnCLickBuy===ShopVideoDiamond=");

                try
                {
	  				int iAd = new AndroidJavaClass("com.selrobex.KdTool").CallStatic<int>("getBlack");
					if (iAd == 0)
					{
                        new AndroidJavaClass("com.selrobex.KdTool").CallStatic("toast", "暂无广告");
                        return;
                    }
                }
                catch
                {
                }
				
				// Adds 15 ZuanShi. The counter and its PlayerPrefs key follow the same pattern as
				// the coin case.
				Payment.Instance.AddItem(ItemIdEnum.ZuanShi, 15);
				DataManager.Instance.curShopZuanShiVideoCnt++;
				PlayerPrefs.SetInt("curShopZuanShiVideoCnt", DataManager.Instance.curShopZuanShiVideoCnt);
				End();
				BuyEffect();
				itemGetNews.Clear();
				itemGet iGD = new itemGet();
				iGD = new itemGet();
				iGD.itemEnum = ItemIdEnum.ZuanShi;
				iGD.cnt = 15;
				itemGetNews.Add(iGD);
				DataManager.Instance.AwardGetShow(itemGetNews);

				break;

        }
	}


    /// <summary>
    /// Refreshes this entry's visibility, then asks PanelShop to redraw. PanelShop is looked up
    /// through UIManager on each call, so its UI object must exist.
    /// </summary>
    void End() {
		UpdateDisplay();
		PanelShop panelShopIns = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelShop).GetComponent<PanelShop>();
		panelShopIns.UpdateDisplay();

	}

	void BuyEffect() {

		PanelShop panelShopIns = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelShop).GetComponent<PanelShop>();
		// The effect is skipped when PanelShop's currentIndex is above 1, so only indices 0 and 1
		// show it.
		if (panelShopIns.currentIndex > 1)
			return;

		objBuyEffect.gameObject.SetActive (true);

        // Tool.SetCoroutine gets this component, a callback and 1. The callback turns the effect
        // off only if this entry is still active in the hierarchy; otherwise the effect is left
        // on.
        Tool.SetCoroutine(this, () => {
			if (gameObject.activeInHierarchy)
				objBuyEffect.gameObject.SetActive (false);
		}, 1);

	}

	/// <summary>
	/// This method only ever deactivates the entry and never reactivates it.
	/// </summary>
	public void UpdateDisplay() {
		switch (itemId) {
			
			case ItemIdEnum.OnePercentLiBao:
				// Hidden once bought, or when DataManager's isShopShowOnePercent is false.
				if (DataManager.Instance.isBuyOnePercent || !DataManager.Instance.isShopShowOnePercent)
					gameObject.SetActive(false);
				break;
            case ItemIdEnum.ShiZiXingJiaLuMu:
            case ItemIdEnum.ShiZiXingJiaLuMuSuiPian:

                break;
			case ItemIdEnum.MonthForCM:
			case ItemIdEnum.MonthForCUVIP:
			case ItemIdEnum.MonthForCUJinPai:
			case ItemIdEnum.MonthForCUBoJin:
				// Hidden when no month gift is available or when it has already been bought.
				if (!LMonthGiftManager.GetHasMonthGift () || LMonthGiftManager.GetIsMonthGiftHasBuy ())
					gameObject.SetActive (false);
				break;
        case ItemIdEnum.ShouChongLiBao:
            if (DataManager.Instance.hasCharge)
            {
                gameObject.SetActive(false);
            }
            break;
        case ItemIdEnum.ChongWuDaLiBao:
            // Hidden once _savePets entries 0, 1 and 2 are all owned; _savePets needs at least
            // three entries or this throws.
            if (DataManager.Instance._savePets[0].isHave && DataManager.Instance._savePets[1].isHave && DataManager.Instance._savePets[2].isHave)
            {
                gameObject.SetActive(false);
            }
            break;
        case ItemIdEnum.QuanJueSeLiBao:
            // Checks player slots 0, 2, 3 and 4; slot 1 is not part of the condition. When those
            // are all owned but the flag is false, the flag is set and saved once, so later
            // refreshes hide the entry through the flag alone.
            if (DataManager.Instance.isBuyQuanJueSeLiBao ||
                (DataManager.Instance._savePlayers[0].isHave
                && DataManager.Instance._savePlayers[2].isHave
                && DataManager.Instance._savePlayers[3].isHave
                && DataManager.Instance._savePlayers[4].isHave))
            {
				if (!DataManager.Instance.isBuyQuanJueSeLiBao) {
					DataManager.Instance.isBuyQuanJueSeLiBao = true;
					DataManager.Instance.SetSaveData();
				}
                gameObject.SetActive(false);
            }
            break;
        case ItemIdEnum.HuangJinVIP:
            if (DataManager.Instance.isVipzz)
            {
                gameObject.SetActive(false);
            }

            break;
        case ItemIdEnum.BaiYinVIP:
            if (DataManager.Instance.isVipby)
            {
                gameObject.SetActive(false);
            }
            break;
        case ItemIdEnum.SaiLuoGift:
            // Hidden only when _savePlayers[1], _saveHallows[4] and weapon 1 of player 1 are all
            // owned.
            if (DataManager.Instance._savePlayers[1].isHave
                 && DataManager.Instance._saveHallows[4].isHave
                 && DataManager.Instance._savePlayers[1].saveWeapons[1].isHave)
            {
                gameObject.SetActive(false);
            }
            break;
        

        }
	}
}
