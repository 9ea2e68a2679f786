/*
 * Drives the main menu panel: each time it is enabled it hides the buttons, plays a Spine entrance
 * sequence with a delayed sound, and then reveals the menu. Each menu button leads to another
 * panel, a platform service or a native call. Init runs as a coroutine started from OnEnable, and
 * the length of the reveal depends on waitTime. A back handler is pushed onto
 * UIManager.PanelAction in OnEnable and popped in OnDisable, so the two must stay paired. A
 * mail-count listener registered in Awake keeps the mail badge in step with the count it reports.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelMain : MonoBehaviour
{
    public Button btnShowButton;
    public SkeletonAnimation spineAnim;
    public GameObject obj_Others;
    public GameObject[] allButton;
    public float waitTime = 0.0f;
    public Text mainmenu_ID;

    private bool isShowAdPage = false;  //是否展示广告界面
    public Transform panelOnline;

    public Transform panelCode;
    public Transform panelCode4399;
    public Transform mailTips;

    public AudioClip baDaoAudio;
    public float baDaoDelayTime = 0.5f;

    public Text activityText;
    public RectTransform activityRect;
    void Awake()
    {
        // The listener shows the mail badge only for a positive count, so zero or a negative count
        // hides it.
        LAldenia.Instance.SetMailCountListener((int num) => {
            if (num > 0)
            {
                mailTips.gameObject.SetActive(true);
            }
            else
            {
                mailTips.gameObject.SetActive(false);
            }
        });
        isShowAdPage = false;
    }

    void OnEnable()
    {
        obj_Others.SetActive(false);
        spineAnim.gameObject.SetActive(false);
        Version.mInstance.hadPassMain = false;
        if (Version.mInstance.hadPassMain)
            waitTime = 0;
        // Init is a coroutine, so the buttons stay hidden for at least waitTime seconds after
        // OnEnable returns, and obj_Others reappears only when the coroutine finishes.
        StartCoroutine(Init());

        // Registers this panel's back action. OnDisable removes the last entry, so the list acts
        // as a stack only if panels are disabled in the reverse order they were enabled.
        UIManager.mInstance.PanelAction.Add(() =>
        {
            OnClickExit();
        });

        if (DataManager.Instance.isPassStartCG)
        {
            DataManager.Instance.selectChapterI = 0;
        }
        mainmenu_ID.gameObject.active = true;
        mainmenu_ID.GetComponent<Text>().text = "客服QQ：100000000";
        // Finds the start button by child name on each enable, so renaming "others" or "btnStart"
        // in the hierarchy makes FindChild return null and this line throw.
        this.gameObject.transform.FindChild("others").FindChild("btnStart").transform.localScale = new Vector3(3, 3, 3);
    }

    void Start()
    {
        // Closes the loading panel only on the first frame, not on every later enable.
        UIManager.mInstance.CloseUI(EnumUIType.PanelLoading);
    }

    IEnumerator Init()
    {
        for (var i = 0; i < allButton.Length; i++)
        {
            allButton[i].SetActive(false);
        }
        spineAnim.gameObject.SetActive(true);
        Version.mInstance.hadPassMain = false;
        if (!Version.mInstance.hadPassMain)
        {
            spineAnim.AnimationName = "chuchang";
            Tool.SetCoroutine(this, () => {
                // The clip is optional, so with none assigned the delayed action does nothing.
                if (baDaoAudio)
                {
                    SoundManager.self.SetEffectAC(baDaoAudio);
                }
            }, baDaoDelayTime, false);
            yield return new WaitForSeconds(waitTime);
        }
        // The second animation starts only after the wait, and obj_Others and all buttons are
        // shown together right after it.
        spineAnim.AnimationName = "xunhuan";
        Debug.LogError("*****显示按钮Order=" + obj_Others.GetComponent<Canvas>().sortingOrder + "*****");
        obj_Others.SetActive(true);

        for (var i = 0; i < allButton.Length; i++)
        {
            allButton[i].SetActive(true);
        }
    }

    //开始游戏
    public void OnClickStart()
    {
        Debug.Log("====>PanelMain.OnClickStart===" + this.name);
        //点击开始音效
        SoundManager.self.SetEffectAC(SoundManager.self.start);
        // Both branches open the same panel. The first visit also sets the start flag and saves it
        // before leaving.
        if (DataManager.Instance.isPassStartCG == false)
        {
            DataManager.Instance.isPassStartCG = true;
            DataManager.Instance.SetSaveData();
            UIManager.mInstance.CloseUI(EnumUIType.PanelMain);
            UIManager.mInstance.OpenUI(EnumUIType.PanelSelectAoteman);
        }
        else
        {
            UIManager.mInstance.CloseUI(EnumUIType.PanelMain);
            UIManager.mInstance.OpenUI(EnumUIType.PanelSelectAoteman);
        }
        // This is set after the panel switch, so it records that the main menu was left through
        // Start.
        Version.mInstance.hadPassMain = true;
    }

    //显示顶部按钮
    public void OnClickShowButton(bool isShow)
    {
        Debug.Log("====>PanelMain.OnClickShowButton===");
        //点击返回按钮音效
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        btnShowButton.gameObject.SetActive(isShow);
    }

    //游戏设置
    public void OnClickSetting()
    {
        Debug.Log("====>PanelMain.OnClickSetting===");
        UIManager.mInstance.OpenUI(EnumUIType.PanelGameSetting);
    }

    //游戏退出
    public void OnClickExit()
    {
        Debug.Log("====>PanelMain.OnClickExit===");
        //点击返回按钮音效
        SoundManager.self.SetEffectAC(SoundManager.self.exit);

        try
        {
            // Any exception from loading the Java class or calling exit is swallowed by the empty
            // catch, so a failure leaves only the exit sound played.
            AndroidJavaClass jc = new AndroidJavaClass("com.selrobex.KdTool");
            jc.CallStatic("exit");
        }
        catch { }
    }

    void OnDisable()
    {
        // The count check keeps RemoveAt from throwing when the list is empty.
        if (UIManager.mInstance.PanelAction.Count >= 1)
        {
            UIManager.mInstance.PanelAction.RemoveAt(UIManager.mInstance.PanelAction.Count - 1);
        }
    }

    public void OnClickService()
    {
        Debug.Log("====>PanelMain.OnClickService===");
        LAldenia.Instance.OpenKefu();
    }

    public void OnClickConvert()
    {
        Debug.Log("====>PanelMain.OnClickConvert===");
        panelCode.gameObject.SetActive(true);
    }

    public void OnClickConvert4399()
    {
        Debug.Log("====>PanelMain.OnClickConvert4399===");
        Logment.Instance.SetPageLog(false, "开始界面", "兑换4399", UIManager.mInstance.beforePanelName);
        panelCode4399.gameObject.SetActive(true);
    }

    public void OnClickEmail()
    {
        Debug.Log("====>PanelMain.OnClickEmail===");
        LAldenia.Instance.ShowMailDialog("normal");
    }

    public void OnClickActivity()
    {
        Debug.Log("====>PanelMain.OnClickActivity===");
        // A false result means no activity page was shown, so a message is shown in its place,
        // worded by whether a network connection is reported.
        bool isOpen = LAldenia.Instance.ShowActivityPage(false);
        if (!isOpen)
        {
            if (LAldenia.Instance.IsHaveInternet)
            {
                activityRect.gameObject.SetActive(true);
                activityText.text  = LanguageManager.instance.GetString("活动暂未开启，敬请期待");
            }
            else
            {
                activityRect.gameObject.SetActive(true);
                activityText.text = LanguageManager.instance.GetString("数据异常，请检查你的网络");

            }
        }
    }

    public void OnClickLogin()
    {
        Debug.Log("====>PanelMain.OnClickLogin===");
        Logment.Instance.SetPageLog(false, "开始界面", "登录按钮", UIManager.mInstance.beforePanelName);
        Canvas3DManager.Instance.ChangeCamera(1);
        UIManager.mInstance.CloseUI(EnumUIType.PanelMain);
        UIManager.mInstance.OpenUI(EnumUIType.PanelSevenLogin);
    }
}
