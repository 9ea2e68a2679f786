/*
 * Shows a purchase dialog for a single role. Init maps a charge id to an index, shows the matching
 * title and role image, and sets the description. The buy and cancel buttons then report the
 * choice through the stored callback. Init must run before a button is clicked, or the callback is
 * null and only the log and sound happen. While enabled, the panel keeps a back action on
 * UIManager.PanelAction.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PanelNewRoleBuyPanel : MonoBehaviour {

    public GameObject[] titleImages;
    public GameObject[] roleImages;

    public Text textDescription;
    public Button btnBuy;
    public Button btnCancel;

    //抢购类型
    private int pageKind;

    private Action<bool> Callback;

    void Start()
    {
        // Both buttons share OnButtonClick, which tells them apart by comparing the clicked
        // GameObject.
        EventTriggerListener.Get(btnBuy.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnCancel.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    public void Init(int ChargeId, Action<bool> callback)
    {
        // An id that GetIndex does not map gives -1, which the array lookups below reject with an
        // exception, so only the six listed ids are valid.
        pageKind = GetIndex(ChargeId);
        Callback = callback;
        foreach (var item in titleImages)
        {
            item.SetActive(false);
        }
        // Hiding all images and then showing one leaves only the image at pageKind visible, so
        // both arrays must follow the same index order and hold at least six entries.
        titleImages[pageKind].SetActive(true);

        foreach (var item in roleImages)
        {
            item.SetActive(false);
        }
        roleImages[pageKind].SetActive(true);

        // Each case assumes the index order listed above GetIndex. An index with no case keeps
        // whatever text was there before.
        switch (pageKind)
        {
            case 0:
                textDescription.text = "领取艾克斯·超越";
                break;
            case 1:
                textDescription.text = "领取欧布·闪电";
                break;
            case 2:
                textDescription.text = "领取迪迦·闪耀";
                break;
            case 3:
                textDescription.text = "领取圣兽谢帕顿";
                break;
            case 4:
                textDescription.text = "领取海帕杰顿";
                break;
            case 5:
                textDescription.text = "领取赛罗";
                break;
            default:
                break;
        }
    }

    //响应按钮事件
    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (null == go) return;

        if (go == btnBuy.gameObject)
        {
            OnClickBuy();
        }
        else if (go == btnCancel.gameObject)
        {
            OnClickBack();
        }
    }

    //点击购买
    private void OnClickBuy()
    {
        if (Callback != null)
        {
            // Buy passes true and, unlike cancel, does not close the panel here.
            Callback(true);
        }
        Logment.Instance.SetPageLog(false, "单个角色礼包", "购买按钮", UIManager.mInstance.beforePanelName);
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
    }

    //压点击返回
    private void OnClickBack()
    {
        if (Callback != null)
        {
            Callback(false);
        }
        Logment.Instance.SetPageLog(false, "单个角色礼包", "返回按钮", UIManager.mInstance.beforePanelName);
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        // Cancel passes false before closing, so the callback runs while the panel is still open.
        ClosePanel();
    }

    public void ClosePanel()
    {
        UIManager.mInstance.CloseUI(EnumUIType.PanelNewRoleBuyPanel);
    }

    void OnEnable()
    {
        // The back action takes the same path as cancel and reports false to the callback.
        UIManager.mInstance.PanelAction.Add(() =>
        {
            OnClickBack();
        });
    }

    void OnDisable()
    {
        // Pops the last back action, which is this panel's own entry only when no panel enabled
        // later still has its entry on the list.
        if (UIManager.mInstance.PanelAction.Count >= 1)
        {
            UIManager.mInstance.PanelAction.RemoveAt(UIManager.mInstance.PanelAction.Count - 1);
        }
    }

    //根据商品ID获取调自定义枚举
    //商品ID10:闪电 11:闪耀 12:超越 13:海帕 14:圣兽 17:赛罗
    //自定义枚举 0:超越 1:闪电 2:闪耀 3:圣兽 4:海帕 5:赛罗
    private int GetIndex(int chargeId)
    {
        // For example, charge id 12 returns the integer value of EnumRoleType.Aiksi, while ids
        // outside the six cases, such as 15, keep -1.
        int result = -1;
        switch (chargeId)
        {
            case 10:
                result = (int)EnumRoleType.Ouboer;
                break;
            case 11:
                result = (int)EnumRoleType.Diga;
                break;
            case 12:
                result = (int)EnumRoleType.Aiksi;
                break;
            case 13:
                result = (int)EnumRoleType.Haipađimen;
                break;
            case 14:
                result = (int)EnumRoleType.Zeofei;
                break;
            case 17:
                result = (int)EnumRoleType.Sailuo;
                break;
        }
        return result;
    }

}
