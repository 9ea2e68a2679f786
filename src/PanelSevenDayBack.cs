/*
 * Back button for the seven-day login screen: a click, or the closure this panel pushes onto
 * UIManager.PanelAction while enabled, plays a sound, closes PanelSevenLogin, opens PanelMain and
 * switches to camera 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelSevenDayBack : MonoBehaviour
{
    public static PanelSevenDayBack self;

    public Button btnBack;


	void Start ()
    {
        // Set here so PanelSevenLogin.BtnReceive can call OnClickBack.
        self = this;

        EventTriggerListener.Get(btnBack.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    void OnEnable()
    {
        UIManager.mInstance.PanelAction.Add(() => { OnClickBack(); }) ;
    }

    public void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        OnClickBack();
    }

    public void OnClickBack()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.recieve);
        UIManager.mInstance.CloseUI(EnumUIType.PanelSevenLogin);
        UIManager.mInstance.OpenUI(EnumUIType.PanelMain);
        Canvas3DManager.Instance.ChangeCamera(0);
    }

    void OnDisable()
    {
        // Pops the last entry, so it only undoes OnEnable's push if nothing was added after it.
        if (UIManager.mInstance.PanelAction.Count >= 1 )
        {
            UIManager.mInstance.PanelAction.RemoveAt(UIManager.mInstance.PanelAction.Count - 1) ;
        }
    }
}
