using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Upgrade view inside the hero selection screen: name, level, stats and power of the current
/// hero, with the stats and team tabs. A level-up goes through PanelSelectAoteman.RoleLevelUp;
/// one-key max works like PanelOfUpdate's, behind the same video-count gate.
/// </summary>
public class PanelAotemanUpdate : MonoBehaviour
{
    public PanelSelectAoteman panelSelectAoteman;
    public Prosperity prosperity;
    public Text textName;
    public Text textLevel;
    public Text textPower;
    public GameObject gObjProsperity;       //属性页
    public GameObject gObjTeam;             //组队页
    public GameObject objUpPower;
    public GameObject objDownPower;
    private Coroutine changingPowerCo;

    /// <summary>
    /// The hero whose star animation is running; Prosperity.MaxStar stops waiting when it changes.
    /// </summary>
    [NonSerialized]
    public static int beforeAtmI;

    private float saveTime;
    private int powerNum;
    private int powerNumNow;

    void OnEnable()
    {
        OnclickProsperity();
        DataManager.Instance.GetPower();
        powerNum = DataManager.fighterPower[DataManager.Instance.curPlayerI];
        powerNumNow = powerNum;
        UpdatePower();
        UpdateDisplay();
    }

    public void OnClickLevelUp()
    {
        // unscaledTime keeps this 0.7 s tap guard working while timeScale is 0.
        if (Time.unscaledTime - saveTime < 0.7f)
        {
            return;
        }
        saveTime = Time.unscaledTime;
        SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
        prosperity.isInLevelUp = true;
        panelSelectAoteman.RoleLevelUp(1);
    }

    public void OnClickLevelMax()
    {
        if (!DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave)
        {
            panelSelectAoteman.OnclickBuy();
            return;
        }
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.kdivs.KdTool");
            if (jc.CallStatic<int>("getBlack") == 0)
            {
                jc.CallStatic("toast", "观看视频广告次数不足5次,当前已观看" + PlayerPrefs.GetInt("zjzvideotimes", 0) + "次,暂不可领取");
                return;
            }
        }
        catch { }

        SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
        int levelLimit = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit;
        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < levelLimit)
        {
            int beforeStarI = DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI;
            // The level is written first: the stars come from the row of the new level.
            DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level = levelLimit;
            DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][levelLimit].stars;
            DataManager.Instance.SetSaveData();
            DataManager.Instance.GetPower();
            beforeAtmI = DataManager.Instance.curPlayerI;
            panelSelectAoteman.UpdateDisplay();
            StartCoroutine(prosperity.MaxStar(beforeStarI, () =>
            {
                UpdateDisplay();
                SwitchPower();
            }));
        }
    }

    public void OnClickBefore()
    {
        ChangeRole();
    }

    public void OnClickNext()
    {
        ChangeRole();
    }

    // The browsed hero changed: its animations stop and the power moves to the new hero's.
    private void ChangeRole()
    {
        StopAllCoroutines();
        SwitchPower();
    }

    public void OnclickProsperity()
    {
        gObjProsperity.SetActive(true);
        gObjTeam.SetActive(false);
    }

    public void OnclickTeam()
    {
        gObjProsperity.SetActive(false);
        gObjTeam.SetActive(true);
    }

    public void UpdateDisplay()
    {
        Hero_Data heroData = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level];
        textName.text = heroData.name;
        textLevel.text = string.Format(LanguageManager.instance.GetString("等级") + ":{0}", DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level);
        prosperity.UpdataProsperity();
    }

    public void SwitchPower()
    {
        // The value shown so far becomes the start point of the change.
        powerNumNow = powerNum;
        DataManager.Instance.GetPower();
        powerNum = DataManager.fighterPower[DataManager.Instance.curPlayerI];
        if (powerNum != powerNumNow)
        {
            if (changingPowerCo != null)
            {
                StopCoroutine(changingPowerCo);
            }
            changingPowerCo = StartCoroutine(ChangingPower());
        }
    }

    IEnumerator ChangingPower()
    {
        objUpPower.SetActive(powerNum > powerNumNow);
        objDownPower.SetActive(powerNum < powerNumNow);
        // The change is spread over about 0.7 s of frames, at least 3 a frame.
        int add = (int)((powerNum - powerNumNow) / (0.7f / Time.deltaTime));
        if (add > -3 && add < 3)
        {
            add = powerNum > powerNumNow ? 3 : -3;
        }
        while (powerNumNow != powerNum)
        {
            // A step that would pass the target lands on it instead.
            if ((long)(powerNum - powerNumNow) * (powerNum - (add + powerNumNow)) < 0)
            {
                add = powerNum - powerNumNow;
            }
            powerNumNow += add;
            UpdatePower();
            yield return null;
        }
        objUpPower.SetActive(false);
        objDownPower.SetActive(false);
    }

    private void UpdatePower()
    {
        // The display clamps the value to 0..999999.
        textPower.text = Mathf.Clamp(powerNumNow, 0, 999999).ToString();
    }
}
