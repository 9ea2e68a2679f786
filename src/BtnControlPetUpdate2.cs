/*
 * Forwards taps on the pet-upgrade screen's seven buttons to PanelPetUpdate2. Start registers one
 * shared click handler per button through EventTriggerListener. The handler picks the panel call
 * by comparing the tapped GameObject with each button field in turn, so only the first match runs
 * and a GameObject that matches no field does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnControlPetUpdate2 : MonoBehaviour {
    public PanelPetUpdate2 panelPetUpdate2;

    public Button btnLevelUp;
    public Button btnLevelMax;
    public Button btnBuy;
    public Button btnCompuse;

    public Button selectLeft;
    public Button slectRight;
    public Button exitBtn;

    void Start()
    {
        EventTriggerListener.Get(btnLevelUp.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnLevelMax.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBuy.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnCompuse.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(selectLeft.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(slectRight.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(exitBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    /// <summary>
    /// Neither _args nor _params is read, so buttons are identified only by which GameObject was
    /// tapped.
    /// </summary>
    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == btnLevelUp.gameObject)
        {
            panelPetUpdate2.OnClickLevelUp();
        }
        else if (go == btnLevelMax.gameObject)
        {
            panelPetUpdate2.OnClickLevelMax();
        }
        else if (go == btnBuy.gameObject)
        {
            panelPetUpdate2.OnClickBuy();
        }
        else if (go == btnCompuse.gameObject)
        {
            panelPetUpdate2.OnClickPieceCompose();
        }
        else if (go == selectLeft.gameObject)
        {
            // The two arrow buttons share ChangePet and differ only in its flag: true for
            // selectLeft and false for slectRight.
            panelPetUpdate2.ChangePet(true);
        }
        else if (go == slectRight.gameObject)
        {
            panelPetUpdate2.ChangePet(false);
        }
        else if (go == exitBtn.gameObject)
        {
            panelPetUpdate2.OnClickBack();
        }
    }
}
