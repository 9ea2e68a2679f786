using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Routes taps on the chapter goal screen's sweep button to PanelChapterGoal.
/// </summary>
public class BtnControlChapterGoal : MonoBehaviour {

    public PanelChapterGoal panelChapterGoal;

    public Button btnSweep;

    /// <summary>
    /// Handlers are set on every enable, so a reopened panel is always wired again.
    /// </summary>
    private void OnEnable() {
        EventTriggerListener.Get(btnSweep.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == btnSweep.gameObject)
        {
            panelChapterGoal.OnClickSweep();
        }
    }
}
