/*
 * Connects the chapter-selection screen's buttons to PanelSelectChapter. Start begins the
 * star-selection tutorial step when DataManager's savePassChapterI is negative. OnEnable registers
 * one shared click handler per button with EventTriggerListener each time the object is enabled,
 * and it tags every star button with its array index. OnButtonClick matches the tapped GameObject
 * against the fixed buttons first and, only if none match, against the star at the index that came
 * with the click.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnControlSelectChapter : MonoBehaviour {
    public PanelSelectChapter panelSelectChapter;

    public Button btnStart;
    public Button btnBefore;
    public Button btnNext;
    public Button btnBack;
    public Button btnBossChallenge;
    public Button btnParadiseLost;
    public Button btnVip;
    public Button btnDraw;
    public Button btnAchievement;
    public Button[] btnStar;
    public GameObject leftDown;

    public Image imgBossChallenge;
    public Image imgParadiseLost;

    public TeachStep selectStar;

    private void OnEnable()
    {
        EventTriggerListener.Get(btnStart.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBefore.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnNext.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBack.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBossChallenge.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnParadiseLost.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnVip.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnDraw.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnAchievement.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        for (int i = 0; i < btnStar.Length; i++)
        {
            // The index i is stored with the handler and returned in _params, so OnClickStar
            // receives the position in btnStar that was tapped.
            EventTriggerListener.Get(btnStar[i].gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick, i);
        }
    }

    // Use this for initialization
    void Start () {
        // selectStar is started only when savePassChapterI is below zero; otherwise Start does
        // nothing.
        if (DataManager.Instance.savePassChapterI < 0)
        {
            DataManager.Instance.SetStartTeach(selectStar);
            return;
        }

    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // Non-star buttons carry no argument and fall back to 0, but each of them matches a fixed
        // branch before the star test is reached.
        int _index = _params.Length == 0 ? 0 : (int)_params[0];
        if (go == btnStart.gameObject)
        {
            // The chapter to start is not taken from this screen's own state but from
            // DataManager's curSelectPlane.
            panelSelectChapter.OnClickStart(DataManager.Instance.curSelectPlane);
        }
        else if (go == btnBefore.gameObject)
        {
            panelSelectChapter.OnClickBefore();
        }
        else if (go == btnNext.gameObject)
        {
            panelSelectChapter.OnClickNext();
        }
        else if (go == btnBack.gameObject)
        {
            panelSelectChapter.OnClickBack();
        }
        else if (go == btnBossChallenge.gameObject)
        {
            panelSelectChapter.OnClickBossChallenge();
        }
        else if (go == btnParadiseLost.gameObject)
        {
            panelSelectChapter.OnClickParadiseLost();
        }
        else if (go == btnVip.gameObject)
        {
            panelSelectChapter.OnClickVip();
        }
        else if (go == btnDraw.gameObject)
        {
            panelSelectChapter.OnClickDraw();
        }
        else if (go == btnAchievement.gameObject)
        {
            panelSelectChapter.OnClickAchievement();
        }
        else if (go == btnStar[_index].gameObject)
        {
            panelSelectChapter.OnClickStar(_index);
        }

    }
}
