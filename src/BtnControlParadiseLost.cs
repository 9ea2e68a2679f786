/*
 * Routes taps on the Paradise Lost screen's buttons to the matching PanelParadiseLost method.
 * Start registers one shared click handler for every button with EventTriggerListener. The handler
 * tells the buttons apart by comparing the tapped GameObject with each field in turn.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnControlParadiseLost : MonoBehaviour {

    public PanelParadiseLost panelParadiseLost;

    public Button btnStart;
    public Button btnBefore;
    public Button btnNext;
    public Button btnBack;
    public Button[] btnPetCard;

    void Start()
    {
        EventTriggerListener.Get(btnStart.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBefore.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnNext.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBack.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        // Each card also gets its array position as an extra argument, which comes back in _params
        // so one handler can tell which card was tapped.
        for (int i = 0; i < btnPetCard.Length; i++)
        {
            EventTriggerListener.Get(btnPetCard[i].gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick, i);
        }
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // Buttons registered without an argument fall back to 0, but they match one of the fixed
        // branches before the card test is reached.
        int _index = _params.Length == 0 ? 0 : (int)_params[0];
        if (go == btnStart.gameObject)
        {
            panelParadiseLost.OnClickStart();
        }
        else if (go == btnBefore.gameObject)
        {
            panelParadiseLost.OnClickBefore();
        }
        else if (go == btnNext.gameObject)
        {
            panelParadiseLost.OnClickNext();
        }
        else if (go == btnBack.gameObject)
        {
            panelParadiseLost.OnClickBack();
        }
        else if (go == btnPetCard[_index].gameObject)
        {
            panelParadiseLost.OnClickCard(_index);
        }
    }
}
