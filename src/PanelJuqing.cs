/*
 * Routes clicks on the story dialog's skip and next buttons to the shared PanelDialog instance:
 * skip ends the dialog and next advances it by one line.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelJuqing : MonoBehaviour {

    public Button btnSkip;
    public Button btnNext;

	// Use this for initialization
	void Start () {

        EventTriggerListener.Get(btnSkip.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnNext.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        

	}

    /// <summary>
    /// Both buttons share this one handler, which tells them apart by comparing the clicked object
    /// with each button's GameObject.
    /// </summary>
    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == btnSkip.gameObject)
        {
            OnClickSkip();

        }
        else if (go == btnNext.gameObject)
        {
            OnClickNext();
        }
    }


    public void OnClickSkip()   //跳过剧情
    {
        PanelDialog.self.DialogEnd();
    }

    public void OnClickNext()    //剧情对话时点击屏幕
    {

        PanelDialog.self.NextWord();
    }

}
