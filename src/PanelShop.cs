/*
 * Three-tab shop panel. Tabs are switched by index, and the two other tabs are always found by
 * adding 1 and 2 modulo 3, so menuSelect and SellKind must hold exactly three entries. While
 * enabled it hides the pet preview, stops speech and pushes its close action onto
 * UIManager.PanelAction. When disabled, it shows the pet again and pops that action. Closing
 * refreshes whichever listed panels UIManager still holds. If the shop itself paused time through
 * SetTime, disabling it unpauses.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelShop : MonoBehaviour
{
    /// <summary>
    /// 按钮
    /// </summary>
    public Button[] btnMenu;
    /// <summary>
    /// 选择
    /// </summary>
    public GameObject[] menuSelect;

    public GameObject[] SellKind;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public Button btnClose;

    public RectTransform[] rectGrid;


    /// <summary>
    /// Tab index 0 to 2, kept across enables so UpdateDisplay reopens the last tab.
    /// </summary>
    public int currentIndex = 0;

    void Start()
    {
        for (int i = 0; i < btnMenu.Length; i++)
        {
            // Each tab's index is passed as the handler parameter; the close button gets none.
            EventTriggerListener.Get(btnMenu[i].gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick, new object[] { i });
        }

        EventTriggerListener.Get(btnClose.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

    }
    /// <summary>
    /// 生效时执行
    /// </summary>
    void OnEnable()
    {
        // The pet is hidden only when the pet selection panel is loaded; OnDisable shows it again
        // under the same check.
        if (SelectManager.self != null && UIManager.mInstance.GetUIObject(EnumUIType.PanelSelectPet) != null)
        {
            SelectManager.self.ClosePet();
        }
        SoundManager.self.SetStopSpeakAC();
        UIManager.mInstance.PanelAction.Add(() => { OnClickClose(); });
    }
    /// <summary>
    /// 点击事件
    /// </summary>
    /// <param name="go"></param>
    /// <param name="_args"></param>
    /// <param name="_params"></param>
    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // Close is checked first because its click carries no index, so _params[0] would not exist
        // for it.
        if (go == btnClose.gameObject)
        {
            OnClickClose();
        }
        else
        {
            int index = (int)_params[0];
            if (go == btnMenu[index].gameObject)
            {
                OnClickMenu(index);
            }
        }
    }
    /// <summary>
    /// 点击标签找标记换UI
    /// </summary>
    public void OnClickMenu(int index)
    {
        currentIndex = index;
        //点到哪找到哪的标志和左边框
        menuSelect[index].SetActive(true);
        // For index 2 this hides indices 0 and 1; for index 0 it hides 1 and 2.
        menuSelect[(index + 1) % 3].SetActive(false);
        menuSelect[(index + 2) % 3].SetActive(false);

        // 对应显示不同的UI
        SellKind[index].SetActive(true);
        SellKind[(index + 1) % 3].SetActive(false);
        SellKind[(index + 2) % 3].SetActive(false);
        UpdateDisplay();
    }
    /// <summary>
    /// 点击关闭回调
    /// </summary>
    public void OnClickClose()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        UIManager.mInstance.CloseUI(EnumUIType.PanelShop);
        if (UIManager.mInstance.GetUIObject(EnumUIType.PanelSelectAoteman) != null)
        {
            // Each panel is refreshed only if UIManager returns it, so closed panels are skipped.
            UIManager.mInstance.GetUIObject(EnumUIType.PanelSelectAoteman).GetComponent<PanelSelectAoteman>().UpdateDisplay();
        }
        if (UIManager.mInstance.GetUIObject(EnumUIType.PanelSelectPet) != null)
        {
            UIManager.mInstance.GetUIObject(EnumUIType.PanelSelectPet).GetComponent<PanelSelectPet>().UpdateDisplay();
        }
        if (UIManager.mInstance.GetUIObject(EnumUIType.PanelWeapon) != null)
        {
            UIManager.mInstance.GetUIObject(EnumUIType.PanelWeapon).GetComponent<PanelWeapon>().UpdateDisplay();
        }
        if (UIManager.mInstance.GetUIObject(EnumUIType.PanelSkill) != null)
        {
            UIManager.mInstance.GetUIObject(EnumUIType.PanelSkill).GetComponent<PanelSkill>().UpdateShow();
        }
        if (UIManager.mInstance.GetUIObject(EnumUIType.PanelHoly) != null)
        {
            UIManager.mInstance.GetUIObject(EnumUIType.PanelHoly).GetComponent<PanelHoly>().UpdateDisPlay();
        }

    }
    /// <summary>
    /// 刷新界面
    /// </summary>
    public void UpdateDisplay()
    {
        menuSelect[currentIndex].SetActive(true);
        menuSelect[(currentIndex + 1) % 3].SetActive(false);
        menuSelect[(currentIndex + 2) % 3].SetActive(false);

        SellKind[currentIndex].SetActive(true);
        SellKind[(currentIndex + 1) % 3].SetActive(false);
        SellKind[(currentIndex + 2) % 3].SetActive(false);
        // 查看活动是否产生红点
        for (int i = 0; i < rectGrid[2].childCount; i++)
        {
            rectGrid[2].GetChild(i).GetComponent<ShopItem>().UpdateDisplay();
        }

        // All three grids are scrolled back to their start.
        rectGrid[0].SetLocalPositionX(0);
        rectGrid[1].SetLocalPositionX(0);
        rectGrid[2].SetLocalPositionX(0);
    }

	/// <summary>
	/// 失效时执行
	/// </summary>
	void OnDisable()
    {
        if (SelectManager.self != null && UIManager.mInstance.GetUIObject(EnumUIType.PanelSelectPet) != null)
        {
            SelectManager.self.ShowPet();
        }
        // Pops the last PanelAction entry, matching the push in OnEnable.
        if (UIManager.mInstance.PanelAction.Count >= 1 )
        {
            UIManager.mInstance.PanelAction.RemoveAt(UIManager.mInstance.PanelAction.Count - 1);
        }

        // Only unpauses when the last SetTime call paused; SetTime(false) also clears the flag.
        if (isNeedSetTime)
        {
            SetTime(false);
        }

    }
    private bool isNeedSetTime = false;

    /// <summary>
    /// Records whether this panel applied the pause, then forwards it to TimeScale.SetPause.
    /// </summary>
    public void SetTime(bool  pause)
    {
        isNeedSetTime = pause;
        TimeScale.SetPause(pause);
    }
}
