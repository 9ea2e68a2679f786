/*
 * Wires the hero-selection screen's buttons to PanelSelectAoteman and PanelAotemanUpdate, and
 * picks which guide or popup to show when the screen starts. OnEnable registers one shared click
 * handler for each button through EventTriggerListener, and it runs again each time the object is
 * enabled. Start reads progress from DataManager to choose between a finger hint, a level-up
 * tutorial step and the gift-box check. OnButtonClick dispatches by comparing the tapped
 * GameObject with each field. Apart from start, previous and next, every button is ignored while
 * GameManager reports an animation is playing.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnControlSelectAoteman : MonoBehaviour {

    public PanelSelectAoteman panelSelectAoteman;
    public PanelAotemanUpdate panelAotemanUpdate;

    public Button btnStart;
    public Button btnBefore;
    public Button btnNext;
    public Button btnBack;
    public Button btnLevelUp;
    public Button btnIsMax;
    public Button btnWeapon;
    public Button btnHoly;
    public Button btnDraw;
    public Button btnVip;
    public Button btnAchievement;
    public Button btnSkill;
    public Button btnBuy;
    public Button btnBuy2;
    public Button btnBefore2;
    public Button btnNext2;
    public Button btnLevelUp2;
    public Button btnLevelMax;
    public Button btnLevel_Max;
    public Button togProseprity;
    public Button togTeam;
    public Button btnWeaponHoly;
    public GameObject goLeftDown;

    /// <summary>
    /// 月卡礼包
    /// </summary>
    public GameObject btnMonth;

    /// <summary>
    /// 指定视频
    /// </summary>
    public Button btnAppointVideo;

    public TeachStep startGameCG;
    public TeachStep startGameNormal;

    /// <summary>
    /// Tutorial step that Start begins when savePassChapterI is 2 and the current player still
    /// needs the level-up tutorial.
    /// </summary>
    public TeachStep upgrade0;

    private void OnEnable() {
        // Every field registered here, including btnMonth and btnAppointVideo, is dereferenced, so
        // each must be assigned before the object is enabled.
        EventTriggerListener.Get(btnStart.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBefore.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnNext.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBack.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnLevelUp.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnIsMax.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnWeapon.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnHoly.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnDraw.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnVip.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnAchievement.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnSkill.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBuy.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBefore2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnNext2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBuy2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnLevelUp2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnLevelMax.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnLevel_Max.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(togProseprity.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(togTeam.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnWeaponHoly.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        // btnMonth is declared as a GameObject, and its gameObject property returns itself, so it
        // registers the same way as the Button fields.
        EventTriggerListener.Get(btnMonth.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnAppointVideo.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    void Start() {
        // When savePassChapterI is below zero, a finger hint is shown on the panel's tipInfoStart,
        // and neither the tutorial nor the gift-box check runs.
        if (DataManager.Instance.savePassChapterI < 0) {
            DataManager.Instance.ShowFinger(panelSelectAoteman.tipInfoStart);
        } else if (DataManager.Instance.savePassChapterI == 2 && DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < 3 && DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave && !DataManager.Instance.isTeachLevelUp) {
            DataManager.Instance.SetStartTeach(upgrade0);
        } else {
            // 检查是否需要显示月卡礼包
            ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_RoleChose);
        }
    }

    /// <summary>
    /// Only one branch runs per tap, and _args and the extra parameters are not read.
    /// </summary>
    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == btnStart.gameObject)
        {
            panelSelectAoteman.OnClickStart();
        }
        else if (go == btnBefore.gameObject)
        {
            panelSelectAoteman.OnClickBefore();
        }
        else if (go == btnNext.gameObject)
        {
            panelSelectAoteman.OnClickNext();
        }
        else {
            // While AnimaPlayStopBtn is true, every button below is dropped. This includes
            // btnBefore2 and btnNext2, even though they call the same methods as the ungated
            // btnBefore and btnNext above.
            if (GameManager.Instance.AnimaPlayStopBtn) {
                return;
            }

            if (go == btnBack.gameObject)
            {
                panelSelectAoteman.OnClickBack();
            }
            else if (go == btnLevelUp.gameObject)
            {
                panelSelectAoteman.OnClickLevelUp();
            }
            else if (go == btnIsMax.gameObject)
            {
                // btnIsMax calls OnClickLevelUp as well, not a separate max action.
                panelSelectAoteman.OnClickLevelUp();
            }
            else if (go == btnWeapon.gameObject)
            {
                panelSelectAoteman.OnClickWeapon();
            }
            else if (go == btnHoly.gameObject)
            {
                panelSelectAoteman.OnclickHoly();
            }
            else if (go == btnDraw.gameObject)
            {
                panelSelectAoteman.OnclickDraw();
            }
            else if (go == btnVip.gameObject)
            {
                panelSelectAoteman.OnclickVip();
            }
            else if (go == btnAchievement.gameObject)
            {
                panelSelectAoteman.OnClickAchievement();
            }
            else if (go == btnSkill.gameObject)
            {
                panelSelectAoteman.OnclickSkill();
            }
            else if (go == btnBuy.gameObject)
            {
                panelSelectAoteman.OnclickBuy();
            }
            else if (go == btnBuy2.gameObject)
            {
                // btnBuy2 shares OnclickBuy with btnBuy.
                panelSelectAoteman.OnclickBuy();
            }
            else if (go == btnLevelUp2.gameObject)
            {
                // This branch and the next three target panelAotemanUpdate rather than
                // panelSelectAoteman.
                panelAotemanUpdate.OnClickLevelUp();
            }
            else if (go == btnLevelMax.gameObject)
            {
                panelAotemanUpdate.OnClickLevelMax();
            }
            else if (go == btnLevel_Max.gameObject)
            {
                // btnLevel_Max goes to panelSelectAoteman.OnClickMax, unlike btnLevelMax just
                // above, which calls panelAotemanUpdate.OnClickLevelMax.
                panelSelectAoteman.OnClickMax();
            }
            else if (go == togProseprity.gameObject)
            {
                panelAotemanUpdate.OnclickProsperity();
            }
            else if (go == togTeam.gameObject)
            {
                panelAotemanUpdate.OnclickTeam();
            }
            else if (go == btnBefore2.gameObject)
            {
                panelSelectAoteman.OnClickBefore();
            }
            else if (go == btnNext2.gameObject)
            {
                panelSelectAoteman.OnClickNext();
            }
            else if (go == btnWeaponHoly.gameObject)
            {
                panelSelectAoteman.OnClickWeaponHoly();
            }
            else if (go == btnMonth.gameObject)
            {
                // 月卡礼包
                UIManager.mInstance.OpenUI(EnumUIType.MonthlyPackage);
            }
            else if (go == btnAppointVideo.gameObject)
            {
                // The appointed-video button is handled by the panel's onClickAppoint, and like
                // the other gated buttons it does nothing while an animation plays.
                panelSelectAoteman.onClickAppoint();
            }
        }
    }
}
