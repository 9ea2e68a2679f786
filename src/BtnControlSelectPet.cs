/*
 * Wires every button on the pet-selection screen to one shared click handler and forwards each
 * click to a method on one of two panels. Start registers OnButtonClick for each button through
 * EventTriggerListener, and it also shows or hides the VIP button from the result of a native
 * Android call. OnButtonClick tells the buttons apart only by the clicked GameObject. It sends
 * most clicks to panelSelectPet and two of them to panelPetUpdate. The second button set reuses
 * the first set's handlers, so the duplicate controls behave the same.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnControlSelectPet : MonoBehaviour
{
    /// <summary>
    /// Receives nearly every click; only btnLevelUp2 and btnLevelMax are routed to panelPetUpdate
    /// instead.
    /// </summary>
    public PanelSelectPet panelSelectPet;
    public PanelPetUpdate panelPetUpdate;

    /// <summary>
    /// Every button field must be assigned in the inspector, since Start dereferences each one in
    /// turn; an unassigned one throws and stops Start before the buttons after it are registered.
    /// </summary>
    public Button btnStart;
    public Button btnBefore;
    public Button btnNext;
    public Button btnBack;
    public Button btnLevelUp;
    public Button btnIsMax;

    public Button btnPieceCompose;
    public Button btnBuy;
    public Button btnVip;
    public Button btnDraw;
    public Button btnAchievement;
    public Button btnSkill;
    public Button btnHoly;
    public Button btnWeapon;


    /// <summary>
    /// Duplicate controls: btnBefore2, btnNext2, btnBuy2 and btnPieceCompose2 call the same
    /// panelSelectPet methods as their first-set counterparts.
    /// </summary>
    public Button btnBefore2;
    public Button btnNext2;
    public Button btnBuy2;
    public Button btnPieceCompose2;
    public Button btnLevelUp2;
    public Button btnLevelMax;
    public Button btnLevel_Max;

    public GameObject gObjLeftDown;
    public Button btnAppointVideo;

    void Start()
    {
        // All buttons get the same handler, so adding a button needs both a registration here and
        // a matching branch in OnButtonClick.
        EventTriggerListener.Get(btnStart.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBefore.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnNext.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBack.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnLevelUp.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnIsMax.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        // 星之碎片兑换
		EventTriggerListener.Get(btnPieceCompose.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);        
        // 点击寻求精灵
		EventTriggerListener.Get(btnBuy.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        //VIP
        EventTriggerListener.Get(btnVip.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        // The native class or call may be unavailable, for example off Android; the empty catch
        // then swallows the exception and btnVip keeps whatever active state it had in the scene.
        try
        {
            int black = new AndroidJavaClass("com.selrobex.KdTool").CallStatic<int>("getBlack");
            // Only a result of exactly 0 hides the VIP button; any other value, such as 1 or -1,
            // shows it. Its click handler is already registered either way.
            if (black == 0)
            {
                btnVip.gameObject.SetActive(false);
            }
            else
            {
                btnVip.gameObject.SetActive(true);
            }
        }
        catch { }

        // 抽奖
		EventTriggerListener.Get(btnDraw.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        // 成就
		EventTriggerListener.Get(btnAchievement.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        // 技能
		EventTriggerListener.Get(btnSkill.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        // 神圣之力
		EventTriggerListener.Get(btnHoly.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        //武器
		EventTriggerListener.Get(btnWeapon.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);


		EventTriggerListener.Get(btnBefore2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(btnNext2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(btnBuy2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(btnPieceCompose2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(btnLevelUp2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnLevelMax.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnLevel_Max.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);


        EventTriggerListener.Get(btnAppointVideo.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    /// <summary>
    /// Branches are checked in declaration order and the first match wins; a GameObject that
    /// matches no button falls through and nothing happens.
    /// </summary>
    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == btnStart.gameObject)
        {
            panelSelectPet.OnClickStart();
        }
        else if (go == btnBefore.gameObject)
        {
            panelSelectPet.OnClickBefore();
        }
        else if (go == btnNext.gameObject)
        {
            panelSelectPet.OnClickNext();
        }
        else if (go == btnBack.gameObject)
        {
            panelSelectPet.OnClickBack();
        }
        else if (go == btnLevelUp.gameObject)
        {
            panelSelectPet.OnClickLevelUp();
        }
        else if (go == btnIsMax.gameObject)
        {
            // btnIsMax triggers the same level-up call as btnLevelUp.
            panelSelectPet.OnClickLevelUp();
        }
        else if (go == btnPieceCompose.gameObject)
        {
            panelSelectPet.OnClickPieceCompose();
        }
        else if (go == btnBuy.gameObject)
        {
            panelSelectPet.OnClickBuy();
        }
        else if (go == btnVip.gameObject)
        {
            panelSelectPet.OnclickVip();
        }
        else if (go == btnDraw.gameObject)
        {
            panelSelectPet.OnclickDraw();
        }
        else if (go == btnAchievement.gameObject)
        {
            panelSelectPet.OnClickAchievement();
        }
        else if (go == btnSkill.gameObject)
        {
            panelSelectPet.OnClickSkill();
        }
        else if (go == btnHoly.gameObject)
        {
            panelSelectPet.OnclickHoly();
        }
        else if (go == btnWeapon.gameObject)
        {
            panelSelectPet.OnClickWeapon();
        }
        #region
        else if (go == btnBefore2.gameObject)
        {
            panelSelectPet.OnClickBefore();
        }
        else if (go == btnNext2.gameObject)
        {
            panelSelectPet.OnClickNext();
        }
        else if (go == btnBuy2.gameObject)
        {
            panelSelectPet.OnClickBuy();
        }
        else if (go == btnPieceCompose2.gameObject)
        {
            panelSelectPet.OnClickPieceCompose();
        }
        else if (go == btnLevelUp2.gameObject)
        {
            // Unlike the other second-set buttons, this one goes to panelPetUpdate rather than
            // panelSelectPet.
            panelPetUpdate.OnClickLevelUp();
        }
        else if (go == btnLevelMax.gameObject)
        {
            panelPetUpdate.OnClickLevelMax();
        }
        else if (go == btnLevel_Max.gameObject)
        {
            // btnLevel_Max and btnLevelMax both call a method named OnClickLevelMax, but on
            // different panels, so the two fields must not be swapped.
            panelSelectPet.OnClickLevelMax();
        }
        #endregion
        else if (go == btnAppointVideo.gameObject)
        {
            panelSelectPet.onClickAppoint();
        }
    }
}
