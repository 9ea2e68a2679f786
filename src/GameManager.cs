/*
 * Persistent object created at startup that sets up global managers, applies sound settings and
 * opens the first UI panel. It also works out which day of the login reward cycle the player is on
 * from values stored in PlayerPrefs.
 */
using UnityEngine;
using System;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public GameState gamestate;
    public bool VersionApply = false;
    public bool Version2Apply = false;
    public bool AnimaPlayStopBtn = false;
    //登录奖励 start
    public int curRewardDayNum;//当前第几天
    public int saveGetLoginRewardNum = 0;//存储领取的节数
    public int saveGetLoginRewardDay = 0;//保存领取的时间
    public bool beGetFirstSevenDay;//领完了第一次登录的7天
    //登录奖励 end

    void Awake()
    {

        // Survives scene loads, so Instance stays valid across levels.
        DontDestroyOnLoad(this.gameObject);
        Instance = this;
        gamestate = GameState.Logic;
        ConfigData.Instance();
        SingleMono<GameItemManager>.Instance();
        // Copies the inspector flags onto the Version singleton.
        Singleton<Version>.mInstance.IsApply = VersionApply;
        Singleton<Version>.mInstance.IsApply2 = Version2Apply;

    }
    void Start()
    {
        // Sound starts on or off according to the payment SDK's music setting.
        if (LPayment.Instance.paySDK.IsOpenMusic())
        {
            SoundManager.self.SetAllSoundPlay();
        }
        else
        {
            SoundManager.self.SetAllSoundStop();
        }
        

        getSevelLoginData();
        if (showSevenLogin())
        {
            Canvas3DManager.Instance.ChangeCamera(1);
            UIManager.mInstance.OpenUI(EnumUIType.PanelSevenLogin);
            SelectManager.self.Close();
            SoundManager.self.SetPlayBgAC(SoundManager.self.bg_miracal);
        }
        else
        {
            UIManager.mInstance.OpenUI(EnumUIType.PanelMain);
            SoundManager.self.SetPlayBgAC(SoundManager.self.bg_miracal);
        }
        // The announcement panel opens on top of whichever panel Start opened.
        if (DataManager.Instance.versionNumberPop) //是否更新
        {
            UIManager.mInstance.OpenUI(EnumUIType.PanelGongGao);
        }
    }
    public bool showSevenLogin()
    {
        return false;
    }

    public void getSevelLoginData()
    {
        // The claimed count is stored under the key "testA"; saveSevenLoginData writes back to the
        // same key.
        saveGetLoginRewardNum = PlayerPrefs.GetInt("testA");
        saveGetLoginRewardDay = PlayerPrefs.GetInt("saveGetLoginRewardDay");
        string str1 = PlayerPrefs.GetString("beGetFirstSevenDay");
        beGetFirstSevenDay = (str1 == "1") ? true : false;
        // After a full round of seven, the first visit on a new day of the year restarts the round
        // and saves the reset.
        if (saveGetLoginRewardNum >= 7)
        {//之前已经登录过一轮了，但是不是今天登录的需要重置(是今年的第几天重置)
            if (saveGetLoginRewardDay != DateTime.Now.DayOfYear)
            {
                saveGetLoginRewardNum = 0;
                saveGetLoginRewardDay = 0;
                beGetFirstSevenDay = true;
                saveSevenLoginData();
            }
        }
        // Example: three claimed, last claimed on day 100. On day 101 this shows day 4; on day 100
        // it shows day 3.
        if (saveGetLoginRewardDay != DateTime.Now.DayOfYear)
        {//如果领取了一轮后今天是第二轮的第一次登录，在这就会有上面的重置，所以直接加1就可以了
            curRewardDayNum = saveGetLoginRewardNum + 1;
        }
        else
        {//如果今天已经登录过了那么就直接显示今天
            curRewardDayNum = saveGetLoginRewardNum;
        }
    }
    public void saveSevenLoginData()
    {
        PlayerPrefs.SetInt("testA", saveGetLoginRewardNum);
        PlayerPrefs.SetInt("saveGetLoginRewardDay", saveGetLoginRewardDay);
        PlayerPrefs.SetString("beGetFirstSevenDay", beGetFirstSevenDay ? "1" : "0");
        PlayerPrefs.Save();
    }

    public void initPool()
    {
        ResourcePool.Instance.init();
    }

}
