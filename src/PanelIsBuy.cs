using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Purchase confirmation for a hero (kind 1) or a pet (kind 2). A real-money price goes to the
/// SDK, whose goods delivery grants the item; a diamond price is charged here. On success the
/// popup closes and the caller's action runs; a failed payment leaves it open.
/// </summary>
public class PanelIsBuy : MonoBehaviour
{
    public Button btnSure;
    public Button btnClose;
    public Text textName;
    public Text textPrice;
    //未拥有提示
    public GameObject objTip;

    private int kind;
    private int index;
    private Action action;
    private ItemIdEnum itemId;
    private LPayItem payItem;

    void Start()
    {
        EventTriggerListener.Get(btnSure.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnClose.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    void OnEnable()
    {
        Singleton<UIManager>.mInstance.PanelAction.Add(() => { OnClickClose(); });
    }

    void OnDisable()
    {
        if (Singleton<UIManager>.mInstance.PanelAction.Count >= 1)
        {
            Singleton<UIManager>.mInstance.PanelAction.RemoveAt(Singleton<UIManager>.mInstance.PanelAction.Count - 1);
        }
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == btnSure.gameObject)
        {
            OnClickSure();
        }
        else if (go == btnClose.gameObject)
        {
            OnClickClose();
        }
    }

    /// <summary>
    /// isTip shows the hint that the hero or pet is not owned yet (the caller wanted to use it).
    /// panelType is the screen that asks.
    /// </summary>
    public void SetBuy(int kind, int index, Action action, bool isTip, PanelType panelType)
    {
        this.kind = kind;
        this.index = index;
        this.action = action;
        if (kind == 1)
        {
            itemId = DataManager.Instance.GetPlayerItemId(index);
            textName.text = ConfigData.Instance().roleConfigData[index][DataManager.Instance._savePlayers[index].level].name;
        }
        else
        {
            itemId = DataManager.Instance.GetPetItemId(index);
            textName.text = ConfigData.Instance().petConfigData[index][DataManager.Instance._savePets[index].petLevel].name;
        }
        payItem = Payment.Instance.GetPayConfigItem(itemId, 1, DealPayReason.ForItem);
        // A real-money price comes before a diamond price, as on the selection screens.
        if (payItem.priceInRMB > 0)
        {
            textPrice.text = string.Format(LanguageManager.instance.GetString("{0}元"), payItem.priceInRMB);
        }
        else
        {
            textPrice.text = payItem.priceInDiamond.ToString();
        }
        objTip.SetActive(isTip);
    }

    public void OnClickSure()
    {
        if (payItem.priceInRMB > 0)
        {
            Payment.Instance.StartBuyItem(itemId, (payResult, chargeId, count) =>
            {
                Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelIsBuy);
                if (action != null)
                {
                    action();
                }
            });
        }
        else if (payItem.priceInDiamond > 0)
        {
            int cost = payItem.priceInDiamond;
            // Short of diamonds: the shortfall popup may top them up and then retries this buy.
            if (cost > Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count)
            {
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().InitBuy(3, cost - Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count, OnClickSure);
                return;
            }
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelIsBuy);
            Payment.Instance.UseItem(ItemIdEnum.ZuanShi, cost, itemId);
            if (kind == 1)
            {
                DataManager.Instance._savePlayers[index].isHave = true;
            }
            else
            {
                DataManager.Instance._savePets[index].isHave = true;
                DataManager.Instance._savePets[index].petLevel = 1;
            }
            DataManager.Instance.SetSaveData();
            DataManager.Instance.GetPower();
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(kind, null, (int)PayType.diamond, index);
            if (action != null)
            {
                action();
            }
        }
    }

    public void OnClickClose()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelIsBuy);
    }
}
