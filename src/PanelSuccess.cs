/*
 * Runs the level-complete panel. OnEnable first updates the save: it decides whether this is the
 * first clear of the selected chapter, prepares the deferred gift-box or pet-grant callbacks, and
 * advances savePassChapterI. It then chooses the reward list and starts the Init coroutine. Init
 * scores the three star goals, animates stars and effects, rolls and grants item drops, then shows
 * the buttons, runs the callbacks and only then allows Continue. Continue loads the "Clear" scene
 * through PanelLoading and opens PanelSelectAoteman. The double-award button plays a video whose
 * callback grants every shown item a second time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Globalization;

public class PanelSuccess : MonoBehaviour {

    public Button btnContinue;
    /// <summary>
    /// One small star per goal slot, lit when that goal is met; imgStar holds the separate stars
    /// that are animated in afterwards, as many as the goals achieved.
    /// </summary>
    public Image[] imgStar;
    public GameObject[] target;
    public Image[] imgLightStar;
    /// <summary>
    /// Goal descriptions, filled per slot in Init; textStatisticss holds the achieved value for the
    /// same slot and turns white when the goal is met.
    /// </summary>
    public Text[] textTarget;
    public Text[] textStatisticss;
    public Sprite[] spNum;
    public GameObject gObjGet;
    public Item[] Item;
    /// <summary>
    /// Reward entries from the level config, split on ';'; each entry is later split on ',' and
    /// must have exactly five fields to be used.
    /// </summary>
    string[] produce;
    bool isFirstTime;
    /// <summary>
    /// Deferred callbacks run at the end of Init: action shows the gift box on a first clear, and
    /// action2 grants pet 0 when the first chapter is first cleared.
    /// </summary>
    System.Action action;
    System.Action action2;
    public GameObject[] gObjEffectLeft;
    public GameObject[] gObjEffectRight;
    /// <summary>
    /// Stays false until Init has finished, so Continue clicks during the result animation are
    /// ignored.
    /// </summary>
    bool isCanClick;
    /// <summary>
    /// Gates every gift-box call in this class; it is reset to false on each enable.
    /// </summary>
    bool isShowGift=false;

    public Button btnDoubleAward;

    void OnEnable()
    {
        isShowGift = false;
        isCanClick = false;
        // True only when the selected chapter is 1 and no chapter has been passed yet, i.e. the
        // first clear of the first chapter.
        if (DataManager.Instance.savePassChapterI == DataManager.Instance.selectChapterI - 1 && DataManager.Instance.savePassChapterI == 0)
        {
            DataManager.Instance._savePets[0].petLevel = 1;
        }
        // A player that is owned but not yet marked in use is flagged as used and saved at the
        // first win with it.
        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave && !DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isUse)
        {
            DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isUse = true;
            DataManager.Instance.SetSaveData();
        }
        // This check must run before savePassChapterI is incremented below; afterwards the same
        // comparison would be false and the first clear would be treated as a replay.
        if (DataManager.Instance.savePassChapterI == DataManager.Instance.selectChapterI - 1)
        {
            isFirstTime = true;
            // On the first clear of chapter 1 without pet 0, only action2 is set: it grants the
            // pet and shows the gift box after PanelGetNew closes. Any other first clear sets only
            // action.
            if (DataManager.Instance.savePassChapterI == 0 && DataManager.Instance._savePets[0].isHave == false)
            {
                DataManager.Instance.curPetI = 0;
                action2 = delegate
                {
                    // Re-checked when the delegate runs, because the pet may have been granted
                    // between OnEnable and the end of Init.
                    if (DataManager.Instance._savePets[0].isHave == false)
                    {
                        DataManager.Instance._savePets[0].isHave = true;
                        DataManager.Instance._savePets[0].petLevel = 1;
                        DataManager.Instance._savePets[0].petStageI = 1;
                        DataManager.Instance.SetSaveData();
                        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
                        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(2, () =>
                        {
                            if (isShowGift == false)
                            {
                                ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_GameSuccess);
                            }
                        }, 1);
                    }
                };
            }
            else
            {
                action = delegate
                {
                    if(isShowGift == false)
                    {
                        ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_GameSuccess);
                    }
                };
            }
        }
        else
        {
            isFirstTime = false;
        }

        DataManager.Instance.hadPassChapter = true;

        // Progress advances only when the next unpassed chapter is cleared, and is capped at 29.
        // Example: saved 4 and selected 5 gives 5; saved 29 and selected 30 leaves 29.
        if (DataManager.Instance.savePassChapterI+1 == DataManager.Instance.selectChapterI && DataManager.Instance.savePassChapterI <29)
        {
            DataManager.Instance.savePassChapterI++;
        }

        // Both buttons share one handler that dispatches on the clicked object.
        EventTriggerListener.Get(btnContinue.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnDoubleAward.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        // Replays read produces2 and first clears read produces, from the same config record keyed
        // by selectChapterI and selectChapterI + 1.
        if (!isFirstTime)
        {
            produce = ConfigData.Instance().levelProduceConfigData[DataManager.Instance.selectChapterI][DataManager.Instance.selectChapterI + 1].produces2.Split(';');
        }
        else
        {
            produce = ConfigData.Instance().levelProduceConfigData[DataManager.Instance.selectChapterI][DataManager.Instance.selectChapterI + 1].produces.Split(';');
        }

        // Elapsed seconds since gameStartTm, using scaled game time.
        DataManager.Instance.passGameUseTime = Time.time - DataManager.Instance.gameStartTm;
        DataManager.Instance.SetSaveData();
        InitDisplay();
        Player.Instance.SetAnimation(PlayerStateType.Win);
        SoundManager.self.SetEffectAC(SoundManager.self.ef_win);
    }

    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == btnContinue.gameObject)
        {
            OnClickContinue();
        }
        else if (go == btnDoubleAward.gameObject)
        {
            OnClickGetDoubleAward();
        }
    }

    /// <summary>
    /// 继续游戏
    /// </summary>
    public void OnClickContinue()
    {
        // Blocks clicks until Init has set isCanClick at the end of the reward sequence.
        if (!isCanClick)
        {
            return;
        }
        LevelManger.Instance.isGameOver = true;
        // A player that is not owned was only borrowed for this level, so its level is reset to 1.
        // Otherwise, when isShiYongX is set, slot 4 gets back its stored OriOuBuLevel.
        if (!DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave)
        {
            DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level = 1;
        }
        else if (SceneManager.Instance.isShiYongX)
        {
            DataManager.Instance._savePlayers[4].level = SceneManager.Instance.OriOuBuLevel;
        }

        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GamePanel);
        StartCoroutine(StartGoBackCapter());

        Player.Instance.SetWinCameraHide();
    }

    /// <summary>
    /// Shows the loading panel, hides pooled scene and UI objects, and waits for PanelLoading to
    /// finish loading the "Clear" scene. Only after that does it close the game and success panels,
    /// switch the background music and open PanelSelectAoteman.
    /// </summary>
    IEnumerator StartGoBackCapter()
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelLoading);
        ResourcePool.Instance.SetHideAll();
        DataManager.Instance.UIPool.SetHideAll();
        
        Coroutine crt = StartCoroutine(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelLoading).GetComponent<PanelLoading>().StartLoadScene("Clear"));
        yield return crt;
        // The loading panel may already be gone after the load, so it is closed only if it still
        // exists.
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelLoading))
        {
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelLoading);
        }
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GamePanel);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSuccess);
        SoundManager.self.SetPlayBgAC(SoundManager.self.bg_miracal);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectAoteman);
    }

    /// <summary>
    /// Resets the panel to its hidden starting state before Init reveals the parts in order. It
    /// assumes the star, target and effect arrays have at least three entries.
    /// </summary>
    void InitDisplay()
    {
        for (int i = 0; i < 3; i++)
        {
            imgStar[i].gameObject.SetActive(false);
            target[i].gameObject.SetActive(false);
            gObjGet.SetActive(false);
            btnContinue.gameObject.SetActive(false);
            gObjEffectLeft[i].SetActive(false);
            gObjEffectRight[i].SetActive(false);
        }

        for (int i = 0; i < Item.Length; i++)
        {
            Item[i].gameObject.SetActive(false);
        }
        StartCoroutine(Init());
    }
    /// <summary>
    /// Plays the result sequence. It evaluates the three goals of the selected level, reveals one
    /// star per met goal and sweeps the effects across the targets. It then rolls up to five reward
    /// entries and grants the hits, shows the buttons, runs the deferred callbacks and enables
    /// Continue. The waits in between pace the animation.
    /// </summary>
    IEnumerator Init()
    {
        int starAchieve = 0;
        int index = 0;
        ChapterGoalType chapterGoal;
        for (index = 0; index < 3; index++)
        {
            // Every branch sets the lit star, the statistic text and the target text for this
            // slot, and increments starAchieve when the goal is met.
            chapterGoal = LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[index].chapterGoalType;
            switch (chapterGoal)
            {
                case ChapterGoalType.TimeLimit:
                    // The statistic is rounded up. Example: 42.3 s against a 45 s limit is met and
                    // shows 43, while 45.2 s fails and shows 46.
                    if (LevelManger.Instance.curLevelUsedTm <= LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[index].limitTm)
                    {
                        imgLightStar[index].gameObject.SetActive(true);
                        textStatisticss[index].text = string.Format(LanguageManager.instance.GetString("{0}秒"),
                          Math.Ceiling(LevelManger.Instance.curLevelUsedTm));
                        textStatisticss[index].color = Color.white;
                        starAchieve++;
                    }
                    else
                    {
                        imgLightStar[index].gameObject.SetActive(false);
                        textStatisticss[index].text = string.Format(LanguageManager.instance.GetString("{0}秒"),
                          Math.Ceiling(LevelManger.Instance.curLevelUsedTm));
                    }
                    textTarget[index].text = string.Format(LanguageManager.instance.GetString("{0}秒内通关"), (int)LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[index].limitTm);
                    break;
                case ChapterGoalType.EnemyMutiple:
                    if (LevelManger.Instance.CheckEnemyTypeKill(LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[index]))
                    {
                        imgLightStar[index].gameObject.SetActive(true);
                        textStatisticss[index].text = LanguageManager.instance.GetString("成功");
                        textStatisticss[index].color = Color.white;
                        starAchieve++;
                    }
                    else
                    {
                        imgLightStar[index].gameObject.SetActive(false);
                        textStatisticss[index].text = LanguageManager.instance.GetString("失败");
                    }
                    textTarget[index].text = LanguageManager.instance.GetString("击杀怪物") + CountKill(LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[index]);
                    break;
                case ChapterGoalType.Revive:
                    // A strict comparison: with reviveCount 2, zero or one revive passes and two
                    // fails.
                    if (LevelManger.Instance.curReviveNum < LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[index].reviveCount)
                    {
                        imgLightStar[index].gameObject.SetActive(true);
                        textStatisticss[index].text = string.Format(LanguageManager.instance.GetString("{0}次"), LevelManger.Instance.curReviveNum);
                        textStatisticss[index].color = Color.white;
                        starAchieve++;
                    }
                    else
                    {
                        imgLightStar[index].gameObject.SetActive(false);
                        textStatisticss[index].text = string.Format(LanguageManager.instance.GetString("{0}次"), LevelManger.Instance.curReviveNum);
                    }
                    textTarget[index].text = string.Format(LanguageManager.instance.GetString("复活次数不超过{0}"), LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[index].reviveCount);
                    break;
                case ChapterGoalType.HpHave:
                    Player player;
                    // When a pet is in use, the HP check reads SceneManager's nowPlayer instead of
                    // Player.Instance.
                    if (LevelManger.Instance.CurIsUsePet)
                    {
                        player = SceneManager.Instance.nowPlayer;
                    }
                    else
                    {
                        player = Player.Instance;
                    }
                    // Compares the remaining HP fraction with hpSurplus. Example: 30 of 100 HP
                    // gives 0.3, which meets a 0.25 goal and is shown as 30%.
                    if (((float)player.curHp / player.HpBase) >= LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[index].hpSurplus)
                    {
                        imgLightStar[index].gameObject.SetActive(true);
                        textStatisticss[index].text = string.Format("{0}%", (int)(((float)player.curHp / player.HpBase) * 100));
                        textStatisticss[index].color = Color.white;
                        starAchieve++;
                    }
                    else
                    {
                        imgLightStar[index].gameObject.SetActive(false);
                        textStatisticss[index].text = string.Format("{0}%", (int)(((float)player.curHp / player.HpBase) * 100));
                    }
                    textTarget[index].text = string.Format(LanguageManager.instance.GetString("血量不低于{0}%"), (int)(LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[index].hpSurplus * 100));
                    break;
                case ChapterGoalType.EnemyWaveMutiple:
                    if (LevelManger.Instance.curKillEnemyWaveNum >= LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[index].waveMutiple)
                    {
                        imgLightStar[index].gameObject.SetActive(true);
                        textStatisticss[index].text = string.Format(LanguageManager.instance.GetString("{0}波"), LevelManger.Instance.curKillEnemyWaveNum);
                        textStatisticss[index].color = Color.white;
                        starAchieve++;
                    }
                    else
                    {
                        imgLightStar[index].gameObject.SetActive(false);
                        textStatisticss[index].text = string.Format(LanguageManager.instance.GetString("{0}波"), LevelManger.Instance.curKillEnemyWaveNum);
                    }
                    textTarget[index].text = string.Format(LanguageManager.instance.GetString("击杀{0}波怪物"), LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[index].waveMutiple);
                    break;
                case ChapterGoalType.BossMutiple:
                    if (LevelManger.Instance.CheckEnemyTypeKill(LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[index]))
                    {
                        imgLightStar[index].gameObject.SetActive(true);
                        textStatisticss[index].text = LanguageManager.instance.GetString("成功");
                        textStatisticss[index].color = Color.white;
                        starAchieve++;
                    }
                    else
                    {
                        imgLightStar[index].gameObject.SetActive(false);
                        textStatisticss[index].text = LanguageManager.instance.GetString("失败");
                    }
                    textTarget[index].text = LanguageManager.instance.GetString("击杀领主") + CountKill(LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[index]);
                    break;
                case ChapterGoalType.Combo:
                    if (LevelManger.Instance.curPlayerMaxComboNum >= LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[index].comboCount)
                    {
                        imgLightStar[index].gameObject.SetActive(true);
                        textStatisticss[index].text = string.Format(LanguageManager.instance.GetString("连击{0}"), LevelManger.Instance.curPlayerMaxComboNum);
                        textStatisticss[index].color = Color.white;
                        starAchieve++;
                    }
                    else
                    {
                        imgLightStar[index].gameObject.SetActive(false);
                        textStatisticss[index].text = string.Format(LanguageManager.instance.GetString("连击{0}"), LevelManger.Instance.curPlayerMaxComboNum);
                    }
                    textTarget[index].text = string.Format(LanguageManager.instance.GetString("连击数达到{0}"), LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[index].comboCount);
                    break;
                case ChapterGoalType.NoDead:
                    // Met only when the player never revived this level.
                    if (LevelManger.Instance.curReviveNum <= 0)
                    {
                        imgLightStar[index].gameObject.SetActive(true);
                        textStatisticss[index].text = LanguageManager.instance.GetString("成功");
                        textStatisticss[index].color = Color.white;
                        starAchieve++;
                    }
                    else
                    {
                        imgLightStar[index].gameObject.SetActive(false);
                        textStatisticss[index].text = LanguageManager.instance.GetString("失败");
                    }
                    textTarget[index].text = LanguageManager.instance.GetString("不复活情况下通关");
                    break;
                case ChapterGoalType.Rechive:
                    // This goal type is always counted as met once the success panel is shown.
                    imgLightStar[index].gameObject.SetActive(true);
                    textStatisticss[index].text = LanguageManager.instance.GetString("成功");
                    textStatisticss[index].color = Color.white;
                    textTarget[index].text = LanguageManager.instance.GetString("抵达终点");
                    starAchieve++;
                    break;
                case ChapterGoalType.EnemyKillCnt:
                    if (LevelManger.Instance.curLevelEnemyKillCnt >= LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[index].enemyKillCnt)
                    {
                        imgLightStar[index].gameObject.SetActive(true);
                        textStatisticss[index].text = LanguageManager.instance.GetString("成功");
                        textStatisticss[index].color = Color.white;
                        starAchieve++;
                    }
                    else
                    {
                        imgLightStar[index].gameObject.SetActive(false);
                        textStatisticss[index].text = LanguageManager.instance.GetString("失败");
                    }
                    textTarget[index].text = string.Format(LanguageManager.instance.GetString("消灭{0}只怪物"), LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[index].enemyKillCnt);
                    break;
            }
        }
        yield return new WaitForSeconds(0.1f);
        // Shows the first starAchieve stars, 0.2 s apart. With 0 achieved the loop breaks
        // immediately, and with 2 it shows stars 0 and 1.
        for (int i = 0; i < 3; i++)
        {
            if (starAchieve == i)
            {
                break;
            }
            imgStar[i].gameObject.SetActive(true);
            SoundManager.self.SetEffectAC(SoundManager.self.ef_star);
            yield return new WaitForSeconds(0.2f);
        }
        // Moves the left effect from slot to slot and leaves a right effect on each passed slot,
        // showing target[i] as each step ends. On the last step the right effect of slot 1 is
        // turned off again, so right effects 0 and 2 stay on.
        for (int i = 0; i < 3; i++)
        {
            gObjEffectLeft[i].SetActive(true);
            if (i > 1)
            {
                gObjEffectRight[i - 1].SetActive(false);
            }
            yield return new WaitForSeconds(0.25f);
            gObjEffectLeft[i].SetActive(false);
            gObjEffectRight[i].SetActive(true);
            if (i < 2)
            {
                gObjEffectLeft[i + 1].SetActive(true);
            }
            target[i].SetActive(true);
        }
        yield return new WaitForSeconds(0.1f);
        gObjGet.SetActive(true);
        // Only the first five entries are considered. Item slot i matches entry i, so an entry
        // that fails the roll or the field count leaves its slot hidden.
        for (int i = 0; i < Mathf.Min(produce.Length, 5); i++)
        {
            string[] item = produce[i].Split(',');
            if (item.Length == 5)
            {
                // Field 1 is not read. The probability is parsed with the invariant culture, so it
                // must use '.' as its decimal separator whatever the device locale.
                ItemIdEnum itemId = (ItemIdEnum)int.Parse(item[0]);
                int minNum = int.Parse(item[2]);
                int maxNum = int.Parse(item[3]);
                float probability = float.Parse(item[4], CultureInfo.InvariantCulture);
                // A probability of 1 or more always hits; 0.3 hits about 30% of the time.
                if (UnityEngine.Random.Range(0f, 1f) <= probability)
                {
                    yield return new WaitForSeconds(0.15f);
                    Item[i].gameObject.SetActive(true);
                    // The int overload of Random.Range excludes maxNum: with 1 and 3 the amount is
                    // 1 or 2, and when they are equal the result is minNum.
                    int num = UnityEngine.Random.Range(minNum, maxNum);
                    Item[i].SetInit(itemId,num);
                    // The drop is granted and saved here, when it is shown; the double award later
                    // adds the same amounts again.
                    Payment.Instance.AddItem(itemId, num);
                    DataManager.Instance.SetSaveData();
                }
            }
        }
        
        Logment.Instance.SetDeathLog(true, DataManager.Instance.coinsGetInGame);
        yield return new WaitForSeconds(0.2f);
        btnContinue.gameObject.SetActive(true);
        btnDoubleAward.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        // Only one of action and action2 is set on a first clear; on a replay both are null.
        if (action!=null)
        {
            action();
        }
        yield return new WaitForSeconds(0.1f);
        // When action2 is null, the gift box is shown here instead. On the pet path it is shown
        // from the PanelGetNew callback.
        if (action2 != null)
        {
            action2();
        }else if(isShowGift == false)
        {
            ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_GameSuccess);
        }
        // Continue becomes usable only now, after every reward and callback step.
        isCanClick = true;

        
        // The advertisement id is offset by the chapter: chapter 3 passes 104.
        DataManager.Instance.OpenScreenAdvertisement(101 + DataManager.Instance.selectChapterI);
    }
    /// <summary>
    /// Builds the enemy list for kill goals. A goal of one enemy adds its name and a space; a
    /// larger amount uses the localized name-and-count format, e.g. a name with 3.
    /// </summary>
    private string CountKill(LevelGoal levelGoal)
    {
        string strEnemy = string.Empty;
        for (int i = 0; i < levelGoal.enemyGoal.Length; i++)
        {
            if (levelGoal.enemyGoal[i].enemyMount == 1)
            {
                strEnemy += string.Format("{0} ", LevelManger.Instance.EnemyName(levelGoal.enemyGoal[i].enmeyType));
            }
            else
            {
                strEnemy += string.Format(LanguageManager.instance.GetString("{0}{1}只"), LevelManger.Instance.EnemyName(levelGoal.enemyGoal[i].enmeyType), levelGoal.enemyGoal[i].enemyMount);
            }
        }
        return strEnemy;
    }
    
    /// <summary>
    /// 不同宠物
    /// </summary>
    void aho()
    {
        // Does the same pet grant as action2 in OnEnable: pet 0 at level 1 and stage 1, saved,
        // then PanelGetNew with a gift-box callback.
        if (DataManager.Instance._savePets[0].isHave == false)
        {
            DataManager.Instance._savePets[0].isHave = true;
            DataManager.Instance._savePets[0].petLevel = 1;
            DataManager.Instance._savePets[0].petStageI = 1;
            DataManager.Instance.SetSaveData();
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(2, () =>
            {
                if(isShowGift == false)
                {
                    ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_GameSuccess);
                }
                    
            }, 1);
        }
    }

    public void OnClickGetDoubleAward()
    {
        Debug.Log("====>PanelSuccess.OnClickGetDoubleAward");
        // The Java helper can veto the video: when getBlack returns 0, a toast is shown and
        // nothing else happens. Any exception from the Java calls is swallowed, so the video path
        // below still runs.
        try
        {
            AndroidJavaClass kdTool = new AndroidJavaClass("com.kdivs.KdTool");
            int count = kdTool.CallStatic<Int32>("getBlack");
            if (count == 0)
            {
                kdTool.CallStatic("toast", "暂无广告");
                return;
            }

        }
        catch (Exception)
        {
        }
        // A per-count limit: once curDoubleAwardVideoCnt reaches the configured count, only a tip
        // is shown.
        if (DataManager.Instance.curDoubleAwardVideoCnt < DataManager.Instance.doubleAwardVideoShowCntConfig)
        {
            // GetDoubleAward runs only through this callback, after the video for DoubleAward.
            DataManager.Instance.OnVideoGiftPackgeClick(EnumVideoLocationType.DoubleAward, transform , () => { GetDoubleAward(); });
        }
        else
        {
            DataManager.Instance.panelShowTips.ShowWordTips(LanguageManager.instance.GetString("DayCntNotEnough"));
        }
    }

    /// <summary>
    /// Counts the use and persists it under the "curDoubleAwardVideoCnt" PlayerPrefs key. It then
    /// adds each visible item's type and amount again, which doubles what Init granted, and marks
    /// those items with doubleIma.
    /// </summary>
    private void  GetDoubleAward()
    {
        DataManager.Instance.curDoubleAwardVideoCnt++;
        PlayerPrefs.SetInt("curDoubleAwardVideoCnt", DataManager.Instance.curDoubleAwardVideoCnt);
        for(int i = 0; i < Item.Length; i ++)
        {
            if(Item[i].gameObject.activeSelf)
            {
                Payment.Instance.AddItem(Item[i].curitemType, Item[i].num);
                if(Item[i].doubleIma != null)
                {
                    Item[i].doubleIma.gameObject.SetActive(true);
                }
            }
            DataManager.Instance.SetSaveData();
        }
        // Hiding the button limits the double award to one use per showing of the panel.
        btnDoubleAward.gameObject.SetActive(false);
    }
    
}
