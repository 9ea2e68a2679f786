/*
 * Drives the package description popup. Init activates it and fills the content text: a fixed
 * string for the cU_VIP_Diamond gift type, otherwise contentStr formatted with the caller's text
 * and InitSet's amounts. Like MonthlyPackage, it pushes a close callback onto
 * UIManager.PanelAction when enabled and pops the last entry when disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PackageDsc : MonoBehaviour 
{
    public Text content;

    [Multiline]
    public string contentStr;

    [Multiline]
    public string contentStrLT;

    public GameObject btnBack;

    public void Init(string dsc)
    {
        // If the panel was inactive, activating it first runs OnEnable, which registers the close
        // callback before the text is set.
        this.gameObject.SetActive(true);

        if (LMonthGiftManager.MonthGiftType == MonthGiftTypeEnum.cU_VIP_Diamond)
        {
            content.text = contentStrLT;
        }
        else
        {
            // Placeholders: {0} is dsc, {1} to {3} are the first-day coin, diamond and strength
            // amounts, {4} to {6} are the other-day amounts, and {7} is money. MonthlyPackage
            // passes an empty string, so {0} renders as nothing.
            content.text = string.Format(contentStr, dsc, InitSet.instance.coin.firstDayNum, InitSet.instance.diamond.firstDayNum, InitSet.instance.strength.firstDayNum, InitSet.instance.coin.otherDayNum, InitSet.instance.diamond.otherDayNum, InitSet.instance.strength.otherDayNum, InitSet.instance.money);
        }
    }

    void Awake()
    {
        EventTriggerListener.Get(btnBack).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);   
    }

    void OnEnable()
    {
        UIManager.mInstance.PanelAction.Add(() =>
        {
            exitPanel();
        });
    }

    void OnDisable()
    {
        if (UIManager.mInstance.PanelAction.Count >= 1)
        {
            UIManager.mInstance.PanelAction.RemoveAt(UIManager.mInstance.PanelAction.Count - 1);
        }
    }

    public void exitPanel()
    {
        UIManager.mInstance.CloseUI(EnumUIType.PackageDsc);
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == btnBack)
        {
            exitPanel();
        }
    }
}
