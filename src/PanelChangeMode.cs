/*
 * Lets the player pick a forward or cross control scheme, stored in DataManager.controlKind as 1
 * or 2. Start routes clicks from all four widgets to one dispatcher and preselects the saved
 * scheme. Confirming shows the matching control pad, saves, and closes the panel. Closing may then
 * start that scheme's tutorial.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelChangeMode : MonoBehaviour {

    public Toggle togForward;

    public Toggle togCross;

    public Button btnSure;

    public Button btnExit;

    void Start()
    {
        EventTriggerListener.Get(togForward.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(togCross.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnSure.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnExit.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        // Any value other than 2, including 0, preselects forward.
        if (DataManager.Instance.controlKind == 2)
        {
            togCross.isOn = true;
        }
        else
        {
            togForward.isOn = true;
        }
        // A missing btnOK/text child makes FindChild return null, and the GetComponent call then
        // throws.
        gameObject.transform.FindChild("btnOK/text").GetComponent<Text>().text = "确定";
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// Picks the handler by comparing the sender with each widget's GameObject. Clicks from any
    /// other object do nothing, and the extra arguments are unused.
    /// </summary>
    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == togForward.gameObject)
        {
            OnClickForward();
        }
        else if (go == togCross.gameObject)
        {
            OnClickCross();
        }
        else if (go == btnSure.gameObject)
        {
            OnClickSure();
        }
        else if (go == btnExit.gameObject)
        {
            OnClickExit();
        }
    }

    public void OnClickForward()
    {
        togForward.isOn = true;
    }

    public void OnClickCross()
    {
        togCross.isOn = true;
    }

    public void OnClickSure()
    {
        // Forward wins if both toggles are on. If neither is on, controlKind stays the same but is
        // still saved.
        if (togForward.isOn) 
        {
            // Index 0 is the forward pad and index 1 the cross pad, and only one is left active.
            UIManager.Instance.panelGame.controlPad[0].SetActive (true);
            UIManager.Instance.panelGame.controlPad[1].SetActive (false);
            DataManager.Instance.controlKind = 1;
        } else if (togCross.isOn) 
        {
            UIManager.Instance.panelGame.controlPad[0].SetActive (false);
            UIManager.Instance.panelGame.controlPad[1].SetActive (true);
            DataManager.Instance.controlKind = 2;
        }
        DataManager.Instance.SetSaveData();
        OnClickExit();
    }

    public void OnClickExit()
    {
        UIManager.Instance.CloseUI(EnumUIType.PanelChangeMode);
        // The tutorial is started only while savePassChapterI is zero or less.
        if ((int)DataManager.Instance.savePassChapterI <= 0)
        {
            GameObject panelGameObject = UIManager.Instance.GetUIObject(EnumUIType.GamePanel);
            if (panelGameObject != null)
            {
                var panel = panelGameObject.GetComponent<GamePanel>();
                // Kind 0 gets the forward tutorial, matching the forward default in Start.
                if (DataManager.Instance.controlKind == 0 || DataManager.Instance.controlKind == 1)
                {
                    DataManager.Instance.SetStartTeach(panel.tutorialForward);
                }
                else if (DataManager.Instance.controlKind == 2)
                {
                    DataManager.Instance.SetStartTeach(panel.tutorialCorss);
                }
            }
        }
    }
}
