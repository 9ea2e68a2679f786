/*
 * Drives the monthly package panel. Awake routes four buttons to one click handler. OnEnable
 * pushes a close callback onto UIManager.PanelAction, then shows the status button and fills the
 * texts. OnDisable pops the last callback, so panels using this list must be disabled in the
 * reverse order of their enabling. ShowBtn shows at most one of buy, get or already-got according
 * to MonthGiftStatus. ShowDetails fills the reward and price labels from InitSet and swaps the
 * title sprite by gift type.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonthlyPackage : MonoBehaviour
{
    public Image title;

    public Sprite titleSpriteForCM;

    public Sprite[] titleSpritesForCU;

    public Text coinNum;
    public Text diamondNum;
    public Text strengthNum;
    public Text dsc;
    public string dscFormat;

    public Text yuanjia;
    public Text xianjia;

    public Text priceText;

    public GameObject btnDsc;

    public GameObject btnBack;
    public GameObject btnBuy;
    public GameObject btnGet;
    public GameObject btnAlreadyGet;

	// Use this for initialization
	void Awake()
    {
	    EventTriggerListener.Get(btnBack).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        EventTriggerListener.Get(btnBuy).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        EventTriggerListener.Get(btnGet).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        EventTriggerListener.Get(btnAlreadyGet).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
	}

    void OnEnable()
    {
        // Registers exitPanel so UIManager can close this panel through its action list.
        UIManager.mInstance.PanelAction.Add(() =>
        {
            exitPanel();
        });
        ShowBtn();
        ShowDetails();
    }

    void OnDisable()
    {
        // Removes the newest entry, assumed to be this panel's. The count check avoids an
        // exception on an empty list.
        if (UIManager.mInstance.PanelAction.Count >= 1)
        {
            UIManager.mInstance.PanelAction.RemoveAt(UIManager.mInstance.PanelAction.Count - 1);
        }
    }

    public void exitPanel()
    {
        UIManager.mInstance.CloseUI(EnumUIType.MonthlyPackage);
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // The exit sound plays for every click handled here, not only for the back button.
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        if (go == btnBack)
        {
            exitPanel();
        }
        else if (go == btnGet || go == btnAlreadyGet || go == btnBuy)
        {
            // Buy, get and already-got all make the same manager call; only which of them is
            // visible differs.
            LMonthGiftManager.OnBuyMonthGiftButtonClick();
        }
        else if (go == btnDsc.gameObject)
        {
            UIManager.mInstance.OpenUI(EnumUIType.PackageDsc);
            UIManager.mInstance.GetUIObject(EnumUIType.PackageDsc).GetComponent<PackageDsc>().Init(string.Empty);
        }
    }

    public void ShowBtn()
    {
        // All three are cleared first, so at most one ends up active. A status matching none of
        // the three cases leaves all hidden.
        btnBuy.SetActive(false);
        btnGet.SetActive(false);
        btnAlreadyGet.SetActive(false);
        if (LMonthGiftManager.MonthGiftStatus == MonthGiftStatusType.cU_kGS_HasNotBuy)
        {
            btnBuy.SetActive(true);
        }
        else if (LMonthGiftManager.MonthGiftStatus == MonthGiftStatusType.cU_kGS_NotGet)
        {
            btnGet.SetActive(true);
        }
        else if (LMonthGiftManager.MonthGiftStatus == MonthGiftStatusType.cU_kGS_HasGet)
        {
            btnAlreadyGet.SetActive(true);
        }
    }

    public void ShowDetails()
    {
        coinNum.text = string.Format(LanguageManager.instance.GetString("金币X{0}"),InitSet.instance.coinTotal);
        diamondNum.text = string.Format(LanguageManager.instance.GetString("钻石X{0}"), InitSet.instance.diamondTotal);
        strengthNum.text = string.Format(LanguageManager.instance.GetString("体力X{0}"), InitSet.instance.strengthTotal);
        yuanjia.text = string.Format(LanguageManager.instance.GetString("{0}元/月"), InitSet.instance.yuanjia);
        xianjia.text = string.Format(LanguageManager.instance.GetString("{0}元/月"), InitSet.instance.xianjia);
        // priceText shows the same xianjia value and pattern as the label above.
        priceText.text = string.Format(LanguageManager.instance.GetString("{0}元/月"), InitSet.instance.xianjia);
        // dscFormat expects {0} to {2} as the first-day coin, diamond and strength amounts, and
        // {3} to {5} as the amounts on other days.
        dsc.text = string.Format(dscFormat, InitSet.instance.coin.firstDayNum, InitSet.instance.diamond.firstDayNum, InitSet.instance.strength.firstDayNum, InitSet.instance.coin.otherDayNum, InitSet.instance.diamond.otherDayNum, InitSet.instance.strength.otherDayNum);

        // For cU_VIP_Diamond the description button is shown and the title comes from the price
        // tier; for example, MonthGiftPriceUse 1 selects titleSpritesForCU[1].
        if (LMonthGiftManager.MonthGiftType == MonthGiftTypeEnum.cU_VIP_Diamond)
        {
            btnDsc.gameObject.SetActive(true);
            title.sprite = titleSpritesForCU[LMonthGiftManager.MonthGiftPriceUse];
        }
        else
        {
            btnDsc.gameObject.SetActive(false);
            title.sprite = titleSpriteForCM;
        }
    }
}
