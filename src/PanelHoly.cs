using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holy relics screen: browses the five relics, showing whether each is owned, its level and the
/// bonuses its config row gives. Relics are granted by items, not bought here.
/// </summary>
public class PanelHoly : MonoBehaviour
{
    public Button btnExit;
    public Button btnLeft;
    public Button btnRight;
    public Prosperity prosperity;
    public GameObject[] holy;               //圣器图片
    public GameObject objLock;              //未拥有
    public Text textLevel;

    // Starts on relic 4, the one the holy Prosperity shows on its Start.
    private int curHolyI = 4;

    void Start()
    {
        EventTriggerListener.Get(btnExit.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnLeft.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnRight.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        UpdateDisPlay();
    }

    void OnEnable()
    {
        Singleton<UIManager>.mInstance.PanelAction.Add(() => { OnClickExit(); });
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
        if (go == btnExit.gameObject) OnClickExit();
        else if (go == btnLeft.gameObject) OnClickBefore();
        else if (go == btnRight.gameObject) OnClickAfter();
    }

    /// <summary>
    /// Back to the hero or pet screen it was opened from.
    /// </summary>
    public void OnClickExit()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelHoly);
        if (SelectManager.self.nowPage == 1)
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectAoteman);
        }
        else if (SelectManager.self.nowPage == 2)
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectPet);
        }
    }

    public void OnClickBefore()
    {
        int count = DataManager.Instance._saveHallows.Length;
        curHolyI = (curHolyI + count - 1) % count;
        UpdateDisPlay();
    }

    public void OnClickAfter()
    {
        curHolyI = (curHolyI + 1) % DataManager.Instance._saveHallows.Length;
        UpdateDisPlay();
    }

    public void UpdateDisPlay()
    {
        for (int i = 0; i < holy.Length; i++)
        {
            holy[i].SetActive(i == curHolyI);
        }
        objLock.SetActive(!DataManager.Instance._saveHallows[curHolyI].isHave);
        textLevel.text = string.Format(LanguageManager.instance.GetString("等级") + ":{0}", DataManager.Instance._saveHallows[curHolyI].hallowLevel);
        prosperity.UpdataHolyProsperity(curHolyI);
    }
}
