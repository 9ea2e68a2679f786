/*
 * Handlers are registered again on each enable, and one shared callback tells the two buttons
 * apart by the tapped GameObject before calling the matching PanelMain method.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Routes taps on the main menu's mail and activity buttons to PanelMain.
/// </summary>
public class BtnControlMain : MonoBehaviour {

    public PanelMain panelMain;

    public Button btnEmail;
    public Button btnActivity;

    private void OnEnable() {
        EventTriggerListener.Get(btnEmail.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnActivity.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    /// <summary>
    /// Any other sender is ignored, and the extra arguments are not read.
    /// </summary>
    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == btnEmail.gameObject)
        {
            panelMain.OnClickEmail();
        }
        else if (go == btnActivity.gameObject)
        {
            panelMain.OnClickActivity();
        }
    }
}
