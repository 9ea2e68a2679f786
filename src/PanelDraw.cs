/*
 * Draw panel whose two draw buttons both reveal the reward view tfReward, recording in isOnce
 * which one was used. "Again" replays the reward effect and repeats the same draw kind, "exit"
 * hides the reward view, and "close" plays a sound and closes the whole panel through UIManager.
 * All five buttons register the same OnButtonClick, which dispatches by comparing the sender with
 * each button's GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelDraw: MonoBehaviour
{
	public Transform tfDraw;
	public Transform tfReward;
	public Button btnDrawNormal;
	public Button btnDrawLucky;
	public Button btnClose;
	public Image[] imgItem;
	public Button btnAgain;
	public Button btnExit;
    public GameObject effectDraw;

	/// <summary>
	/// True after a normal draw and false after a lucky draw, so OnClickAgain can repeat the same
	/// kind.
	/// </summary>
	private bool isOnce;

	private void Start() 
	{
		isOnce = false;
        EventTriggerListener.Get(btnDrawNormal.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnDrawLucky.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnClose.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnAgain.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnExit.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
	}
    /// <summary>
    /// The sender is compared against each button in turn. A GameObject matching none of them does
    /// nothing.
    /// </summary>
    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == btnDrawNormal.gameObject)
        {
            OnClickDrawNormal();
        }
        else if (go == btnDrawLucky.gameObject)
        {
            OnClickDrawLucky();
        }
        else if (go == btnClose.gameObject)
        {
            OnClickClose();
        }
        else if (go == btnAgain.gameObject)
        {
            OnClickAgain();
        }
        else if (go == btnExit.gameObject)
        {
            OnClickExit();
        }
    }
	public void OnClickDrawNormal() 
	{
		isOnce = true;
		tfReward.gameObject.SetActive(true);
	}
	public void OnClickDrawLucky() 
	{
		isOnce = false;
		tfReward.gameObject.SetActive(true);
	}
	public void OnClickClose() 
	{
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        UIManager.Instance.CloseUI(EnumUIType.PanelDraw);
	}
	public void OnClickAgain()
	{
        // Deactivating and then reactivating the effect object makes anything it starts on enable
        // start again.
        effectDraw.SetActive(false);
        effectDraw.SetActive(true);

        // Repeats the previous draw kind; before any draw, isOnce is false, so "again" behaves
        // like a lucky draw.
        if (isOnce)
        {
			OnClickDrawNormal();
		}
		else
        {
			OnClickDrawLucky();
		}
	}
	public void OnClickExit()
	{
		// Only hides the reward view; the draw view and isOnce stay as they were.
		tfReward.gameObject.SetActive(false);
	}
}
