/*
 * Shows a purchase prompt in one of two modes and reports the player's choice. Init with a charge
 * id and an Action<bool> picks one title image and hides the month text and description button.
 * Init with a MonthGiftCallbackParam shows the sixth title image, the formatted month offer and
 * the description button. Each Init clears the other mode's receiver, so buy and cancel notify
 * only the one set most recently. Start wires clicks through EventTriggerListener, and while the
 * panel is enabled it keeps a back action in the UIManager's shared list.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class PanelNewSecondGiftPanel : MonoBehaviour
{
    public GameObject[] titleIma;

    public Button btnBuy;
    public Button btnCancel;
    public GameObject btnDsc;
    public Text monthText;

    private Action<bool> Callback;
    private MonthGiftCallbackParam giftParam;
    void Start()
    {
        EventTriggerListener.Get(btnBuy.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnCancel.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnDsc.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    public void Init(int ChargeId, Action<bool> callback)
    {
        Callback = callback;
        giftParam = null;
        foreach (var item in titleIma)
        {
            item.SetActive(false);
        }
        // GetIndex turns the charge id into an image slot, for example ChargeId 9 lights
        // titleIma[4] and ChargeId 2 lights titleIma[1].
        titleIma[GetIndex(ChargeId)].SetActive(true);
        btnDsc.gameObject.SetActive(false);
        monthText.gameObject.SetActive(false);
    }

    public void Init(MonthGiftCallbackParam param)
    {
        Callback = null;
        giftParam = param;
        foreach (var item in titleIma)
        {
            item.SetActive(false);
        }
        titleIma[5].SetActive(true);
        monthText.gameObject.SetActive(true);
        btnDsc.gameObject.SetActive(true);
        // The placeholders take InitSet's title, the gift's title and InitSet's money, in that
        // order, after the format string is localized.
        monthText.text = string.Format(LanguageManager.instance.GetString("购买{0}即可获赠{1}，费用{2}元每月，每天可领取大量道具奖励，点击确认立即购买"), InitSet.instance.title, param.title, InitSet.instance.money);
    }

    /// <summary>
    /// 按钮事件
    /// </summary>
    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == this.btnBuy.gameObject)
        {
            OnClickBuy();
        }
        else if (go == this.btnCancel.gameObject)
        {
            OnClickBack();
        }
        else if (go == this.btnDsc.gameObject)
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PackageDsc);
            // The description button is visible only after the month-gift Init, which is the only
            // place giftParam is set.
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PackageDsc).GetComponent<PackageDsc>().Init(giftParam.title);
        }
    }

    /// <summary>
    /// 购买
    /// </summary>
    private void OnClickBuy()
    {
        Logment.Instance.SetPageLog(false, "金币钻石一键满级礼包", "购买按钮", Singleton<UIManager>.mInstance.beforePanelName);
        // Buying does not close the panel here; it only notifies whichever receiver the last Init
        // left non-null.
        if (Callback != null) Callback.Invoke(true);
        if (giftParam != null) giftParam.OnPlayerCallback(true);
    }

    private void OnClickBack()
    {
        // The panel closes before either receiver hears false.
        ClosePanel();
        if (giftParam != null) giftParam.OnPlayerCallback(false);
        if(Callback != null) Callback.Invoke(false);
        Logment.Instance.SetPageLog(false, "金币钻石一键满级礼包", "返回按钮", Singleton<UIManager>.mInstance.beforePanelName);
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
    }

    public void ClosePanel()
    {
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelNewSecondGiftPanel);
    }

    void OnEnable()
    {
        // OnDisable removes the last entry rather than this one, so the pairing holds only while
        // panels are disabled in reverse order of enabling.
        Singleton<UIManager>.mInstance.PanelAction.Add(()=>{ OnClickBack();});
    }

    void OnDisable()
    {
        if (Singleton<UIManager>.mInstance.PanelAction.Count >= 1) Singleton<UIManager>.mInstance.PanelAction.RemoveAt(Singleton<UIManager>.mInstance.PanelAction.Count - 1);
    }

    private int GetIndex(int chargeId)
    {
        // Ids 1 to 4 map to slots 0 to 3 and id 9 maps to slot 4; any other id keeps -1.
        int index = -1;
        switch (chargeId)
        {
            case 1: index = 0; break;
            case 2: index = 1; break;
            case 3: index = 2; break;
            case 4: index = 3; break;
            case 9: index = 4; break;
        }
        return index;
    }
}
