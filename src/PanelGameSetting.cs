using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class PanelGameSetting : MonoBehaviour
{
    //控件
    public Transform panelOption; //主面板
    public Transform panelAbout;   //关于面板
    public Transform panelHelp;   //帮助面板
    public Button btnAbout;  //关于按钮
    public Button btnHelp;    //帮助按钮
    public Button btnMore;  //游戏按钮
    public Button btnAboutSure; //关于确认按钮
    public Button btnHelpSure;    //操作确认按钮
    public Transform musicOn;   //音乐开图片
    public Transform musicOff;  //音乐关闭图片
    public Toggle togForward;   //前后键控制
    public Toggle togCross;    //十字键控制
    public Transform tfContent;    //直接操作的target
    public Button btnMoveDown;   //往下滑动按钮
    //内容
    public Text helpContent;    //操作text
    public Text aboutContent;   //关于text
    //其他
    public Transform moreTF;   //更多游戏按钮    

    void Awake()
    {
        helpContent.text = LPayment.Instance.paySDK.GetHelp();
        aboutContent.text = LPayment.Instance.paySDK.GetAbout();
        // moreTF stays at its prefab state unless the SDK reports more games; nothing here hides
        // it again.
        if (LPayment.Instance.paySDK.HaveMoreGame())
        {
            moreTF.gameObject.SetActive(true);
        }

    }

    void Start()
    {
        musicOn.gameObject.SetActive(SoundManager.self.beAllSoundPlay);
        musicOff.gameObject.SetActive(!SoundManager.self.beAllSoundPlay);
        //前后键和十字键控制
        if (DataManager.Instance.controlKind == EnumControllerType.Simple)
        {
            togCross.isOn = true;
        }
        else
        {
            togForward.isOn = true;
        }
    }
    private void OnEnable()
    {
        // Each enable pushes one back-key action onto the shared PanelAction stack; OnDisable pops
        // the last entry, so enable and disable must stay paired or another panel's back handler
        // gets removed.
        UIManager.mInstance.PanelAction.Add(() => { BtnBack(); });
        // These three buttons are hidden on every enable, after Awake may have shown moreTF; the
        // path strings must match the prefab hierarchy or FindChild returns null and this throws.
        transform.FindChild("PanelOption/Mask/Content/Content/PanelHelpBtn").gameObject.active = false;
        transform.FindChild("PanelOption/Mask/Content/Content/PanelMoreBtn").gameObject.active = false;
        transform.FindChild("PanelOption/Mask/Content/Content/PanelAboutBtn").gameObject.active = false;
        transform.FindChild("PanelOption/btnConfirm/text").gameObject.GetComponent<Text>().text = "确认";
    }
    private void OnDisable()
    {
        // Guarded so a disable with an empty stack does nothing instead of throwing; it assumes
        // this panel's entry is the last one pushed.
        if (UIManager.mInstance.PanelAction.Count >= 1)
        {
            UIManager.mInstance.PanelAction.RemoveAt(UIManager.mInstance.PanelAction.Count - 1);
        }
    }
    /// <summary>
    /// 声音开关
    /// </summary>
    public void BtnSound()
    {
        // The click sound plays before the mute state flips, so it is heard when muting.
        SoundManager.self.SetEffectAC(SoundManager.self.exit);

        if (SoundManager.self.beAllSoundPlay)
        {
            SoundManager.self.SetAllSoundStop();
        }
        else
        {
            SoundManager.self.SetAllSoundPlay();
            // Background music has to be restarted explicitly after re-enabling all sound.
            SoundManager.self.SetPlayBgAC(SoundManager.self.bg_miracal);
        }


        // Icons are refreshed from the manager's state after the toggle rather than flipped
        // locally.
        musicOn.gameObject.SetActive(SoundManager.self.beAllSoundPlay);
        musicOff.gameObject.SetActive(!SoundManager.self.beAllSoundPlay);

        panelOption.gameObject.SetActive(true);
        panelAbout.gameObject.SetActive(false);
        panelHelp.gameObject.SetActive(false);
    }
    /// <summary>
    /// 帮助点击Help window
    /// </summary>
    public void BtnHelp()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);

        panelOption.gameObject.SetActive(false);
        panelHelp.gameObject.SetActive(true);
    }
    /// <summary>
    /// 关于点击About window
    /// </summary>
    public void BtnAbout()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);

        panelOption.gameObject.SetActive(false);
        panelAbout.gameObject.SetActive(true);
    }
    /// <summary>
    /// 更多游戏
    /// </summary>
    public void BtnMore()
    {
        LPayment.Instance.paySDK.StartMoreGame();
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    public void BtnBack()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);

        UIManager.mInstance.CloseUI(EnumUIType.PanelGameSetting);
    }
    /// <summary>
    /// 关于确认
    /// </summary>
    public void BtnConfirmAbout()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);

        panelAbout.gameObject.SetActive(false);
        panelOption.gameObject.SetActive(true);
    }

    /// <summary>
    /// 帮助确认
    /// </summary>
    public void BtnConfirmHelp()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);

        panelHelp.gameObject.SetActive(false);
        panelOption.gameObject.SetActive(true);
    }
    #region 设置--操作设置确认
    public void OnClickSure()
    {
        // If neither toggle is on, the stored control kind is left unchanged but is still saved.
        if (togForward.isOn)
        {
            DataManager.Instance.controlKind = EnumControllerType.Complex;
        }
        else if (togCross.isOn)
        {
            DataManager.Instance.controlKind = EnumControllerType.Simple;
        }
        // Saved before the panel closes, so the choice persists even if closing tears this object
        // down.
        DataManager.Instance.SetSaveData();
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        //关闭本界面
        UIManager.mInstance.CloseUI(EnumUIType.PanelGameSetting);
    }
    /// <summary>
    /// 返回回来
    /// </summary>
    public void OnClickBackOption()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);

        panelOption.gameObject.SetActive(true);
        panelAbout.gameObject.SetActive(false);
        panelHelp.gameObject.SetActive(false);
    }
    /// <summary>
    /// 慢慢下滑Content
    /// </summary>
    public void OnClickMoveDown()
    {
        StartCoroutine(SlowMove());
    }

    IEnumerator SlowMove()
    {
        // Scrolls up at 100 units per second until y reaches 83.9; each click starts another
        // coroutine, so repeated clicks add their speeds together.
        while (tfContent.localPosition.y < 83.9f)
        {
            tfContent.localPosition += new Vector3(0, Time.deltaTime * 100, 0);
            yield return null;
        }
    }
    #endregion
}
