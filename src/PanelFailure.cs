/*
 * Builds the level-failure screen. On Start it fills in the current character's name, stars,
 * portrait and frame, records the play time, clears hadPassChapter, plays the fail sound and logs
 * the death with the coins earned. The Init coroutine then reveals the chapter's three goals one
 * by one, each with its target and the value reached. After that it shows the strengthen area and
 * the repeat button, and finally requests an ad keyed by chapter. Repeat adjusts saved levels and
 * reloads through a "Clear" scene back to character selection; Strength hides the panel by scaling
 * it to zero and hands over to LevelManger.DeadPanelOpen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class PanelFailure : MonoBehaviour
{
	public GameObject goStrong;
	public Button btnRepeat;
	public Button btnStregth;
    public GameObject[] target;
    public Text[] textTarget;
    public Text[] textStatistics;
    public Text textName;
    public Transform[] tfStar;
    public Image imgProtrait;
    public Sprite[] spProtrait;
    public Image imgRect;
    public Sprite[] spRect;
    public GameObject objRedCoin;

	/// <summary>
	/// Both buttons share OnButtonClick, which dispatches by sender.
	/// </summary>
	private void Start () 
	{
        EventTriggerListener.Get(btnRepeat.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnStregth.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);


        InitDisplay();

        // Time.time is in seconds since startup, so this is the level's duration. For example, a
        // start at 12.5 and a failure at 80 gives 67.5.
        DataManager.Instance.passGameUseTime = Time.time - DataManager.Instance.gameStartTm;
        DataManager.Instance.hadPassChapter = false;

        SoundManager.self.SetEffectAC(SoundManager.self.ef_fail);


        Logment.Instance.SetDeathLog(false, DataManager.Instance.coinsGetInGame);
	}
    /// <summary>
    /// OnEnable runs before Start on the first activation, so the gift box request comes before
    /// InitDisplay.
    /// </summary>
    private void OnEnable()
    {
        ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_GameFalied);

    }
    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == btnRepeat.gameObject)
        {
            OnClickRepeat();
        }
        else if (go == btnStregth.gameObject)
        {
            OnClickStrength();
        }
    }

	/// <summary>
	/// Marks the game over first, then corrects saved levels before leaving.
	/// </summary>
	public void OnClickRepeat()
    {
        LevelManger.Instance.isGameOver = true;
        SoundManager.self.SetEffectAC(SoundManager.self.exit);

        // A save record with isHave false has its level reset to 1. Otherwise, when isShiYongX is
        // set, slot 4's level is restored from OriOuBuLevel.
        if (!DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave)
        {
            DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level = 1;
        }
        else
        {
            if (SceneManager.Instance.isShiYongX)
            {
                DataManager.Instance._savePlayers[4].level = SceneManager.Instance.OriOuBuLevel;
            }
        }
        // GamePanel is closed here and again after loading.
        UIManager.Instance.CloseUI(EnumUIType.GamePanel);

        StartCoroutine(StartGoBackCapter());
    }
    /// <summary>
    /// Shows the loading panel and hides all pooled objects. It then runs the loading panel's
    /// StartLoadScene("Clear") as a nested coroutine and waits for it before switching to character
    /// selection.
    /// </summary>
    IEnumerator StartGoBackCapter()
    {
        UIManager.Instance.OpenUI(EnumUIType.PanelLoading);
        ResourcePool.Instance.SetHideAll();
        DataManager.Instance.UIPool.SetHideAll();
        Coroutine coro = StartCoroutine(UIManager.Instance.GetUIObject(EnumUIType.PanelLoading).GetComponent<PanelLoading>().StartLoadScene("Clear"));
        yield return coro;
        // The loading panel is closed only if it still exists after the load.
        if (UIManager.Instance.GetUIObject(EnumUIType.PanelLoading))
        {
            UIManager.Instance.CloseUI(EnumUIType.PanelLoading);
        }
        // No yield follows, so the remaining lines still run in the same step after this panel is
        // closed.
        UIManager.Instance.CloseUI(EnumUIType.PanelFailure);
        UIManager.Instance.CloseUI(EnumUIType.GamePanel);

        UIManager.Instance.OpenUI(EnumUIType.PanelSelectAoteman);
        SoundManager.self.SetPlayBgAC(SoundManager.self.bg_miracal);
    }

    /// <summary>
    /// Scaling to zero hides the panel while keeping it active, so its coroutines keep running and
    /// OnDisable is not triggered.
    /// </summary>
    public void OnClickStrength()
    {
        Logment.Instance.SetPageLog(false, "失败界面", "我要变强", UIManager.Instance.beforePanelName);

        SoundManager.self.SetEffectAC(SoundManager.self.level);

        transform.localScale = new Vector3(0,0,0);
        LevelManger.Instance.DeadPanelOpen();
	}

    void InitDisplay()
    {
        // The role entry is indexed by character and then by its saved level. Both the literal key
        // and its localized form are removed from the name.
        textName.text = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].name.Replace("奥特曼", string.Empty).Replace(LanguageManager.instance.GetString("奥特曼"), string.Empty);
        // Of the five stars, the first stageI show child 0 and the rest child 1. For example,
        // stageI 3 gives stars 0–2 child 0 and stars 3–4 child 1.
        for (int i = 0; i < 5; i++)
        {
            if (i < DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI)
            {
                tfStar[i].GetChild(0).gameObject.SetActive(true);
                tfStar[i].GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                tfStar[i].GetChild(0).gameObject.SetActive(false);
                tfStar[i].GetChild(1).gameObject.SetActive(true);
            }
        }
        // Hides the goal rows, repeat button and strengthen area so Init can reveal them in
        // sequence.
        for (int i = 0; i < 3; i++)
        {
            target[i].SetActive(false);
        }
        btnRepeat.gameObject.SetActive(false);
        goStrong.SetActive(false);
        // Init runs up to its first yield immediately, so goal 0 is filled and shown before the
        // portrait is set.
        StartCoroutine(Init());

        imgProtrait.sprite = spProtrait[DataManager.Instance.curPlayerI];

        // Characters with index above 2 get spRect[2]; indices 0–2 get spRect[1].
        if (DataManager.Instance.curPlayerI > 2)
        {
            imgRect.sprite = spRect[2];
        }
        else
        {
            imgRect.sprite = spRect[1];
        }
        UpdateDisplay();
    }

    /// <summary>
    /// Reads the three goals of the selected chapter. A goal type not handled by the switch keeps
    /// its previous texts but is still revealed.
    /// </summary>
    IEnumerator Init()
    {
        for (int i = 0; i < 3; i++)
        {
            ChapterGoalType chapterGoalType = LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].chapterGoalType;
            switch (chapterGoalType)
            {
                case ChapterGoalType.BossMutiple:
                    textTarget[i].text = LanguageManager.instance.GetString("击杀领主") + CountKill(LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i]);
                    textStatistics[i].text = LanguageManager.instance.GetString("失败");
                    break;
                case ChapterGoalType.EnemyMutiple:
                    textTarget[i].text = LanguageManager.instance.GetString("击杀怪物") + CountKill(LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i]);
                    textStatistics[i].text = LanguageManager.instance.GetString("失败");
                    break;
                case ChapterGoalType.EnemyWaveMutiple:
                    textTarget[i].text = string.Format(LanguageManager.instance.GetString("击杀{0}波怪物"), LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].waveMutiple);
                    textStatistics[i].text = string.Format(LanguageManager.instance.GetString("{0}波"), LevelManger.Instance.curKillEnemyWaveNum);
                    break;
                case ChapterGoalType.HpHave:
                    Player myPlayer;
                    if (LevelManger.Instance.CurIsUsePet)
                    {
                        myPlayer = SceneManager.Instance.nowPlayer;
                    }
                    else
                    {
                        myPlayer = Player.Instance;
                    }
                    // hpSurplus is a fraction, so 0.5 shows 50; the int cast truncates.
                    textTarget[i].text = string.Format(LanguageManager.instance.GetString("血量不低于{0}%"), (int)(LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].hpSurplus * 100f));
                    // Negative HP is shown as 0%. Otherwise the ratio to HpBase is scaled to a
                    // percentage and truncated by the int cast.
                    if (myPlayer.curHp >= 0)
                    {
                        textStatistics[i].text = string.Format("{0}%", (int)(myPlayer.curHp / myPlayer.HpBase * 100));
                    }
                    else
                    {
                        textStatistics[i].text = string.Format("0%");
                    }
                    break;
                case ChapterGoalType.NoDead:
                    textTarget[i].text = LanguageManager.instance.GetString("不复活情况下通关");
                    textStatistics[i].text = LanguageManager.instance.GetString("失败");
                    break;
                case ChapterGoalType.Revive:
                    textTarget[i].text = string.Format(LanguageManager.instance.GetString("复活次数不超过{0}"), LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].reviveCount);
                    textStatistics[i].text = string.Format(LanguageManager.instance.GetString("{0}次"), LevelManger.Instance.curReviveNum);
                    break;
                case ChapterGoalType.TimeLimit:
                    textTarget[i].text = string.Format(LanguageManager.instance.GetString("{0}秒内通关"), (int)LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].limitTm);
                    // Elapsed time is rounded up, e.g. 42.1 shows as 43, while the limit is
                    // truncated by its int cast.
                    textStatistics[i].text = string.Format(LanguageManager.instance.GetString("{0}秒"), System.Math.Ceiling(LevelManger.Instance.curLevelUsedTm));
                    break;
                case ChapterGoalType.Combo:
                    textTarget[i].text = string.Format(LanguageManager.instance.GetString("连击数达到{0}"), LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].comboCount);
                    textStatistics[i].text = string.Format(LanguageManager.instance.GetString("连击{0}"), LevelManger.Instance.curPlayerMaxComboNum);
                    break;
                case ChapterGoalType.EnemyKillCnt:
                    textTarget[i].text = string.Format(LanguageManager.instance.GetString("消灭{0}只怪物"), LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyKillCnt);
                    textStatistics[i].text = string.Format(LanguageManager.instance.GetString("消灭{0}只"), LevelManger.Instance.curLevelEnemyKillCnt);
                    break;
                case ChapterGoalType.Rechive:
                    textTarget[i].text = LanguageManager.instance.GetString("抵达终点");
                    textStatistics[i].text = LanguageManager.instance.GetString("失败");
                    break;
            }
            target[i].gameObject.SetActive(true);
            // 0.25 s between rows, then 0.1 s and 0.2 s before the strengthen area and the repeat
            // button.
            yield return new WaitForSeconds(0.25f);
        }
        yield return new WaitForSeconds(0.1f);
        goStrong.SetActive(true);
        yield return new WaitForSeconds(0.2f);

        btnRepeat.gameObject.SetActive(true);
        // The ad type is Ad_Critical offset by the chapter index; chapter 2 gives Ad_Critical + 2.
        DataManager.Instance.OpenScreenAdvertisement(AdvertisingType.Ad_Critical + DataManager.Instance.selectChapterI);
    }
    /// <summary>
    /// Joins every enemy goal into one string. A count of 1 gives the name plus a space, and any
    /// other count uses the localized name-and-count format. An empty enemyGoal array gives an
    /// empty string.
    /// </summary>
    string CountKill(LevelGoal levelGoal)
    {
        string result = string.Empty;
        for (int i = 0; i < levelGoal.enemyGoal.Length; i++)
        {
            if (levelGoal.enemyGoal[i].enemyMount == 1)
            {
                result += string.Format("{0} ", LevelManger.Instance.EnemyName(levelGoal.enemyGoal[i].enmeyType));
            }
            else
            {
                result += string.Format(LanguageManager.instance.GetString("{0}{1}只"), LevelManger.Instance.EnemyName(levelGoal.enemyGoal[i].enmeyType), levelGoal.enemyGoal[i].enemyMount);
            }
        }
        return result;
    }

    /// <summary>
    /// Shows objRedCoin while the saved level is below the levelLimit of the config entry for that
    /// level. For example, level 4 with levelLimit 10 shows it. It then repeats the star layout
    /// from InitDisplay.
    /// </summary>
    public void UpdateDisplay()
    {
        if ((DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level) < ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit)
        {
            objRedCoin.SetActive(true);
        }
        else
        {
            objRedCoin.SetActive(false);
        }

        for (int i = 0; i < 5; i++)
        {
            if (i < DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI)
            {
                tfStar[i].GetChild(0).gameObject.SetActive(true);
                tfStar[i].GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                tfStar[i].GetChild(0).gameObject.SetActive(false);
                tfStar[i].GetChild(1).gameObject.SetActive(true);
            }
        }
    }
    private void OnDisable()
    {
    }
}
