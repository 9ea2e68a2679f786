/*
 * Holds the month-gift configuration and grants its rewards. Awake publishes the instance, pushes
 * languageType to LanguageManager and can wipe PlayerPrefs. Start registers charge IDs and two
 * LMonthGiftManager callbacks, then hands InitMonth to Tool.SetCoroutine. InitMonth copies either
 * the CU array entries at MonthGiftPriceUse or the single CM values into the NonSerialized runtime
 * fields, which the reward callback reads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameData;

[Serializable]
public class AwardNum
{
    /// <summary>
    /// firstDayNum is granted when the result callback's isBuy flag is true, and otherDayNum when
    /// it is false.
    /// </summary>
    public int firstDayNum;
    public int otherDayNum;
}

public class InitSet : MonoBehaviour {
	public static InitSet instance;
	public bool isClearAll;
	[NonSerialized]
	public bool hideEnemyLog=true;
	public bool isPassAllChapter = false;
	public bool isCUChannel;

	/// <summary>
	/// The ForCU arrays are parallel: InitMonth reads each at the same MonthGiftPriceUse index, so
	/// every one needs an entry there.
	/// </summary>
	public AwardNum[] diamondsForCU;
	public AwardNum[] coinsForCU;
	public AwardNum[] strengthsForCU;

	public AwardNum diamondsForCM;
	public AwardNum coinsForCM;
	public AwardNum strengthsForCM;

	/// <summary>
	/// These stay null until InitMonth runs; the reward callback dereferences them, so InitMonth
	/// must have run before any grant.
	/// </summary>
	[NonSerialized]
	public AwardNum diamond;
	[NonSerialized]
	public AwardNum coin;
	[NonSerialized]
	public AwardNum strength;

	public string titleForCM;
	public string[] titlesForCU;
	[NonSerialized]
	public string title;

	public float moneyForCM;
	public float[] moneysForCU;
	[NonSerialized]
	public float money;

    public int coinTotalForCM;
    public int diamondTotalForCM;
    public int strengthTotalForCM;

    public int[] coinsTotalForCU;
    public int[] diamondsTotalForCU;
    public int[] strengthsTotalForCU;

    [NonSerialized]
    public int coinTotal;
    [NonSerialized]
    public int diamondTotal;
    [NonSerialized]
    public int strengthTotal;

    public int yuanjiaForCM;
    public int[] yuanjiasForCU;
    [NonSerialized]
    public float yuanjia;
    [NonSerialized]
    public float xianjia;
     
    public LanguageType languageType= LanguageType.English;
	void Awake () {
		instance = this;
        LanguageManager.instance.languageType = languageType;
        if (isClearAll) {
			// This runs in Awake, so the wipe happens before any Start in the scene runs.
			PlayerPrefs.DeleteAll ();
		}
	}
	void Start () {
		MonthGiftTypeEnum st = MonthGiftTypeEnum.kSECONDMONTHGIFT;
		System.Collections.Generic.List<int> ibs = new System.Collections.Generic.List<int>();
		ibs.Add(201);
		ibs.Add(202);
		ibs.Add(203);
		LMonthGiftManager.SetMonthGiftChargeId(st, ibs);
		LMonthGiftManager.Initialize((__resuslt, __isBuy) =>
		{
			//这里可以处理调到服务器发货的事情,开通月礼包成功
			if (__resuslt)
			{
					if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelShop) != null)
					{
						Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelShop).GetComponent<PanelShop>().UpdateDisplay();
					}
					else if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.MonthlyPackage) != null)
					{
						Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.MonthlyPackage).GetComponent<MonthlyPackage>().exitPanel();
					}
					else if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelNewSecondGiftPanel) != null)
					{
						Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelNewSecondGiftPanel).GetComponent<PanelNewSecondGiftPanel>().ClosePanel();
					}
					if (__isBuy)
					{
						LItemManager.Instance.AddItem(ItemEnum.kDIAMOND, diamond.firstDayNum);
						LItemManager.Instance.AddItem(ItemEnum.kCOIN, coin.firstDayNum);
						EnargyManager.self.AddEnargy(strength.firstDayNum);
					}
					else
					{
						LItemManager.Instance.AddItem(ItemEnum.kDIAMOND, diamond.otherDayNum);
						LItemManager.Instance.AddItem(ItemEnum.kCOIN, coin.otherDayNum);
						EnargyManager.self.AddEnargy(strength.otherDayNum);
					}
			}
		},
			(monthGiftCallbackParam) =>
			{
				// pageId 10 is answered false at once and a gift charge true; anything else opens
				// the second-gift panel and passes it the parameter instead of answering here.
				if (monthGiftCallbackParam.pageId == 10)
					monthGiftCallbackParam.OnPlayerCallback(false);
				else
				if (monthGiftCallbackParam.isGiftCharge)
					monthGiftCallbackParam.OnPlayerCallback(true);
				else
				{
					Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelNewSecondGiftPanel);
					Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelNewSecondGiftPanel).GetComponent<PanelNewSecondGiftPanel>().Init(monthGiftCallbackParam);
				}
			}
		);
		Tool.SetCoroutine(this, InitMonth, 1);
	}
	private void InitMonth()
	{
		// Example: with the second-month type and MonthGiftPriceUse 1, every runtime field takes
		// entry 1 of its CU array; any other type uses the CM fields.
		if (LMonthGiftManager.MonthGiftType == MonthGiftTypeEnum.kSECONDMONTHGIFT)
		{
			diamond = diamondsForCU[LMonthGiftManager.MonthGiftPriceUse];
			coin = coinsForCU[LMonthGiftManager.MonthGiftPriceUse];
			strength = strengthsForCU[LMonthGiftManager.MonthGiftPriceUse];
			title = titlesForCU[LMonthGiftManager.MonthGiftPriceUse];
			money = moneysForCU[LMonthGiftManager.MonthGiftPriceUse];

            coinTotal = coinsTotalForCU[LMonthGiftManager.MonthGiftPriceUse];
            diamondTotal = diamondsTotalForCU[LMonthGiftManager.MonthGiftPriceUse];
            strengthTotal = strengthsTotalForCU[LMonthGiftManager.MonthGiftPriceUse];
            yuanjia = yuanjiasForCU[LMonthGiftManager.MonthGiftPriceUse];
            xianjia = moneysForCU[LMonthGiftManager.MonthGiftPriceUse];
		}
		else
		{
			diamond = diamondsForCM;
			coin = coinsForCM;
			strength = strengthsForCM;
			title = titleForCM;
			money = moneyForCM;

            coinTotal = coinTotalForCM;
            diamondTotal = diamondTotalForCM;
            strengthTotal = strengthTotalForCM;
            yuanjia = yuanjiaForCM;
            xianjia=moneyForCM;
        }
	}

}
