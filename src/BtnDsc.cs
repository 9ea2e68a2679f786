/*
 * Shows a month-gift button that opens the package description panel with its own title when
 * clicked. Awake wires the click. OnEnable subscribes Refresh to one of three DataManager
 * delegates, and OnDisable unsubscribes from the same one. The delegate is chosen by isUnregister
 * and isForGold, so those flags should not change while the object is enabled. Refresh hides or
 * shows the button unless isAllwaysStay is set.
 */
using UnityEngine;

public class BtnDsc : MonoBehaviour {

    public float money;
    public string title;
    public bool isUnregister = false;

    /// <summary>
    /// Read only when isUnregister is true: it picks the gold delegate over the diamond one.
    /// </summary>
    [VisibilityWithBool("isUnregister", true)]
    public bool isForGold = false;

    /// <summary>
    /// When true, Refresh leaves the active state alone, so the button stays as placed.
    /// </summary>
    public bool isAllwaysStay = false;

	// Use this for initialization
	void Awake()
    {
        EventTriggerListener.Get(gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
	}

    void OnEnable()
    {
        if(!isUnregister)
        {
            DataManager.Instance.monthDel += Refresh;
        }
        else if (isForGold)
        {
            DataManager.Instance.monthDelForGold += Refresh;
        }
        else
        {
            DataManager.Instance.monthDelForDiamond += Refresh;
        }
        // Refreshes at once so visibility is correct without waiting for a delegate to fire.
        Refresh();
    }

    void OnDisable()
    {
        if (!isUnregister)
        {
            DataManager.Instance.monthDel -= Refresh;
        }
        else if (isForGold)
        {
            DataManager.Instance.monthDelForGold -= Refresh;
        }
        else
        {
            DataManager.Instance.monthDelForDiamond -= Refresh;
        }
    }

    public void Refresh()
    {
        if (!isAllwaysStay)
        {
            // Visible only if a month gift exists, it is not yet bought, payment reports the UI is
            // needed for this money amount, and DataManager has not hidden month content.
            gameObject.SetActive(LMonthGiftManager.GetHasMonthGift() && !LMonthGiftManager.GetIsMonthGiftHasBuy() && LPayment.Instance.IsNeedShowMonthGiftUI(money) && !DataManager.Instance.isHideMonth);
        }
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        UIManager.mInstance.OpenUI(EnumUIType.PackageDsc);
        // The panel is fetched only after OpenUI, so Init runs on the opened instance.
        UIManager.mInstance.GetUIObject(EnumUIType.PackageDsc).GetComponent<PackageDsc>().Init(title);
    }
}
