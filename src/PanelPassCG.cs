/*
 * Shows a skip button during a cutscene, and on click asks LevelManger's playing cinema manager to
 * quit it. PassCG returns to the menus. It opens the loading panel, hides the UI pool and waits
 * for the loading panel to load the "Clear" scene. It then closes the loading panel and this
 * panel, opens PanelSelectAoteman and switches the background music.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelPassCG : MonoBehaviour
{
    public Button btnPassCG;//是否跳过
	// Use this for initialization
	void Start ()
    {
        // Clicks on the button's GameObject are routed through EventTriggerListener to
        // OnButtonClick.
        EventTriggerListener.Get(btnPassCG.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        // Any loading panel still open is closed once this panel starts.
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelLoading))
        {
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelLoading);
        }
	}

    /// <summary>
    /// 按钮响应事件
    /// </summary>
    /// <param name="go"></param>
    /// <param name="_args"></param>
    /// <param name="_params"></param>
    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == btnPassCG.gameObject)
        {
            OnClickPassCG();
        }
    }

    /// <summary>
    /// 按下跳过CG按钮
    /// </summary>
    public void OnClickPassCG()
    {
        LevelManger.Instance.cinemaMgrPlaying.QuitCG();
    }

    public void PassCG()
    {
        StartCoroutine(StartGoBackCapter());
    }

    IEnumerator StartGoBackCapter()
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelLoading);
        DataManager.Instance.UIPool.SetHideAll();
       // StartLoadScene("Clear") runs as a coroutine on this component and is yielded on. The
       // panel swap below therefore waits until that coroutine finishes.
       Coroutine c = StartCoroutine(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelLoading).GetComponent<PanelLoading>().StartLoadScene("Clear"));
       yield return c;
       if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelLoading))
        {
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelLoading);
        }
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelPassCG);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectAoteman);
        SoundManager.self.SetPlayBgAC(SoundManager.self.bg_miracal);
    }
}
