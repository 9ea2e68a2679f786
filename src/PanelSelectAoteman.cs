/*
 * Runs the character-select screen. DataManager.Instance.curPlayerI (0–4) is the shared selection:
 * swipes, taps and buttons change it, and UpdateDisplay then reapplies the buy, upgrade or max
 * widgets, the fighting-power digits, the name, level and indicator visuals, and the weapon
 * preview. The flag isUpdate switches between the plain select view and an upgrade sub-view driven
 * by panelAotemanUpdate and a camera move; OnClickLevelUp enters it and OnClickBack leaves it.
 * Update animates the power number towards its new value and plays idle showcase animations.
 * Leveling goes through RoleLevelUp, whose purchase pop-ups call back into it or into LevelUp0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PanelSelectAoteman : MonoBehaviour
{
    public GameObject power;
    /// <summary>
    /// One indicator per role; UpdateDisplay activates only the entry whose index equals
    /// curPlayerI.
    /// </summary>
    public GameObject[] points;
    /// <summary>
    /// Second set of per-role indicators, switched like points; LevelUpCoutine also hides the first
    /// three entries when Version.IsApply is set.
    /// </summary>
    public GameObject[] points2;
    public SlideEventTrigger slideEventTrigger;
    public Transform buyContent;
    public Transform upGradeContent;
    public Transform maxContent;
    public Button btnLevelUp2;
    public Button btnLevelMax;
    public Image imgGrade;
    /// <summary>
    /// Per-role name images; only the current role's entry stays active.
    /// </summary>
    public Image[] imgName;
    public Text[] textLevel;
    /// <summary>
    /// Digit images for the fighting power, least significant digit at index 0; UpdatePower uses
    /// the first six.
    /// </summary>
    public Image[] imgFightNum;
    /// <summary>
    /// Sprites for the digits, indexed by digit value 0 to 9.
    /// </summary>
    public Sprite[] spriteNum;
    public Text textTitle;
    /// <summary>
    /// Camera position restored when leaving the upgrade view in OnClickBack.
    /// </summary>
    public Vector3 Oriv3MoveCamera;
    /// <summary>
    /// Camera position used when entering the upgrade view in OnClickLevelUp.
    /// </summary>
    public Vector3 Goalv3MoveCamera;
    public GameObject self;
    public Transform AnimatorShow;
    public Transform AnimatorHide;
    public PanelAotemanUpdate panelAotemanUpdate;

    /// <summary>
    /// Grade sprites for the role; UpdateDisplay reads only indices 1 and 2.
    /// </summary>
    public Sprite[] spSort;
    public Text[] textRelationName;
    public Text[] textRelationContent;

    /// <summary>
    /// Copied into textRelationName at the same index; null entries leave the existing label text
    /// in place.
    /// </summary>
    public string[] stringRelationName;
    public string[] stringRelationContent;

    /// <summary>
    /// True while the upgrade sub-view is open; it changes swipe handling, back handling and the
    /// model's animation state.
    /// </summary>
    private bool isUpdate;
    /// <summary>
    /// Index 0 and 1 of the RMB and diamond arrays are toggled as pairs, so the two price displays
    /// always show the same currency.
    /// </summary>
    public GameObject[] obj_RMBBuy;
    public Text[] textRMBBuy;
    public GameObject[] obj_DiamondBuy;
    public Text[] textDiamondBuy;

    /// <summary>
    /// Target fighting power for the current role, read from DataManager.fighterPower in
    /// UpdateDisplay.
    /// </summary>
    private int powerNum;
    /// <summary>
    /// Set while the displayed power is counting towards powerNum; Update clears it once the target
    /// is reached.
    /// </summary>
    private bool isDisplayGrade;
    /// <summary>
    /// Power value currently drawn by UpdatePower, stepped each frame in Update.
    /// </summary>
    private int powerNumNow;
    /// <summary>
    /// Value the count started from; the distance powerNum − powerBefore sets the per-frame step
    /// size.
    /// </summary>
    private int powerBefore;
    public GameObject objUpPower;
    public GameObject objDownPower;
    public Transform selectRoleTip;
    public RawImage monthBtn;
    public Texture monthSpriteForCM;
    public Texture[] monthSpritesForCU;

    /// <summary>
    /// Seconds spent in the Idle animator state since the last automatic showcase.
    /// </summary>
    private float autoTime;
    public float autoMaxTime;
    /// <summary>
    /// Weapon preview models for all roles in one flat array, laid out role by role; see
    /// DisplayWeapon for the index.
    /// </summary>
    public GameObject[] weapon;
    public GameObject[] holy;
    public GameObject objLineWeapon;
    public GameObject objLineHoly;
    public GameObject objEffectWeapon;
    public GameObject objEffectHoly;
    /// <summary>
    /// Set when the preview shows the role's last weapon because that weapon is not owned yet.
    /// </summary>
    private bool isShowNewWeapon;
    private bool isShowNewHoly;
    /// <summary>
    /// Weapon index passed to PanelWeapon when the preview is clicked.
    /// </summary>
    private int newWeaponI;
    private int newHolyI;
    
    public GameObject gObjCoin;
    public GameObject gObjCrystal;
    public GameObject gObjDiamond;
    public Text textCoin;
    public Text textCryStal;
    public Text textDiamond;
    public Text textLevelUp;

    /// <summary>
    /// Tutorial step started by LevelUpCoutine during chapter 2 while the role is below level 3.
    /// </summary>
    public TeachStep upgrade1;
    public TipInfo tipInfoStart;
    public TipInfo tipInfoMax;
    void OnEnable()
    {
        AnimatorHide.gameObject.SetActive(true);
        // Pushes this panel's back handler onto the UI manager's action list, so a global back
        // request runs OnClickBack; OnDisable pops it again.
        Singleton<UIManager>.mInstance.PanelAction.Add(() => OnClickBack());
        monthBtn.gameObject.SetActive(LMonthGiftManager.GetHasMonthGift());
        if (LMonthGiftManager.MonthGiftType == MonthGiftTypeEnum.RMB)
        {
            // Month-gift button art for RMB gifts is chosen by MonthGiftPriceUse, which must be a
            // valid index into monthSpritesForCU.
            monthBtn.texture = monthSpritesForCU[LMonthGiftManager.MonthGiftPriceUse];
        }
        else
        {
            monthBtn.texture = monthSpriteForCM;
        }
    }

    void OnDisable()
    {
        // Removes the last entry on the assumption that it is the one OnEnable added; the count
        // check avoids RemoveAt(-1) on an empty list.
        if (Singleton<UIManager>.mInstance.PanelAction.Count >= 1)
        {
            Singleton<UIManager>.mInstance.PanelAction.RemoveAt(Singleton<UIManager>.mInstance.PanelAction.Count - 1);
        }
        // Remembers the role shown at close, so Start can reopen on the same one.
        DataManager.Instance.lastSelectRole = DataManager.Instance.curPlayerI;

    }

    void Start()
    {
        isUpdate = false;
        DataManager.Instance.GetPower();
        // Swipe left, swipe right and tap are routed to OnClickBefore, OnClickNext and
        // OnClickPoint.
        slideEventTrigger.setMoveAction(OnClickBefore, OnClickNext, OnClickPoint);
        powerNum = 0;
        // Restores the remembered role before the two-role logic may override it.
        DataManager.Instance.curPlayerI = DataManager.Instance.lastSelectRole;
        // In two-role-choose mode, once the level-up tutorial is done or the role is at level 3 or
        // more, the selection moves to the first unowned role in the order 3, 4, 2; if all three
        // are owned the restored role stays.
        if (DataManager.Instance.isTwoRoleChoose)
        {
            if (DataManager.Instance.isTeachLevelUp || DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level >= 3)
            {
                if (!DataManager.Instance._savePlayers[3].isHave)
                {
                    DataManager.Instance.curPlayerI = 3;
                }
                else if (!DataManager.Instance._savePlayers[4].isHave)
                {
                    DataManager.Instance.curPlayerI = 4;
                }
                else if (!DataManager.Instance._savePlayers[2].isHave)
                {
                    DataManager.Instance.curPlayerI = 2;
                }
                
            }
        }
        // SelectManager must set up its role models before UpdateDisplay, which calls
        // SelectManager.UpdateWeapon and reads its players.
        SelectManager.self.StartAoteman();
        UpdateDisplay();
        // The selection tip is hidden until at least chapter 1 has been passed.
        if (DataManager.Instance.savePassChapterI < 1)
        {
            selectRoleTip.gameObject.SetActive(false);
        }
        DataManager.Instance.OpenScreenAdvertisement(3);
        // The label is found by a hierarchy path each time; if the path does not match the prefab,
        // FindChild returns null and the line throws. It is filled with a PlayerPrefs counter
        // shown out of 5.
        gameObject.transform.FindChild("AnimatorHide/Self/MiddleDown/upgrade/btn_ChaoJiJueXing/num (1)").gameObject.GetComponent<Text>().text = "";
        gameObject.transform.FindChild("AnimatorHide/Self/MiddleDown/upgrade/btn_ChaoJiJueXing/num (1)").gameObject.GetComponent<Text>().text = "     "+PlayerPrefs.GetInt("zjzvideotiems", 0) + "/5 领取";
        gameObject.transform.FindChild("AnimatorHide/Self/MiddleDown/upgrade/btn_ChaoJiJueXing/num").gameObject.GetComponent<Text>().text = "";
        gameObject.transform.FindChild("AnimatorHide/Self/MiddleDown/upgrade/btn_ChaoJiJueXing/num").gameObject.GetComponent<Text>().text = "一键满级";
    }

    void Update()
    {
        // Counts the displayed power towards powerNum. UpdatePower draws the current value before
        // it is stepped, so the final value is drawn on the frame that finds powerNumNow equal to
        // powerNum, which also hides the up and down arrows.
        if (isDisplayGrade)
        {
            if (powerNumNow == powerNum)
            {
                UpdatePower();
                isDisplayGrade = false;
                objUpPower.SetActive(false);
                objDownPower.SetActive(false);
            }
            else
            {
                UpdatePower();
                // The step is the whole distance scaled by frame time, so the count takes about
                // one second whatever the size of the change. From 1000 to 2000 at deltaTime
                // 0.016, the step is 16.
                int valueChange = (int)((powerNum - powerBefore)*Time.deltaTime);
                // Steps with a magnitude above 10 are truncated to a multiple of 10, so 16 becomes
                // 10 and the low digits do not flicker.
                if (valueChange * 0.1 > 1 || valueChange * 0.1 < -1)
                {
                    valueChange = (valueChange / 10) * 10;
                }
                // Small distances would give a step of 0 and never finish; from 1000 to 1050 at
                // deltaTime 0.016 the step is 0, so it becomes +1 or −1 toward the target.
                if (valueChange == 0)
                {
                    valueChange = powerNum - powerBefore <= 0 ? -1 : 1;
                }

                // A negative product means the next step would pass the target. With target 2000,
                // current 1995 and step 10, the product is 5 × (−5) < 0, so the step becomes
                // exactly 5.
                if ((powerNum - powerNumNow) * (powerNum - (valueChange + powerNumNow)) < 0)
                {
                    valueChange = powerNum - powerNumNow;
                }

                powerNumNow += valueChange;
                
            }
          
        }
        // After autoMaxTime seconds in the Idle state, a random showcase animation plays through
        // OnClickPoint. The timer keeps its value while the model is not idle.
        if (SelectManager.self.uiPlayers[DataManager.Instance.curPlayerI].curAnimatorStateInfo.IsName("Idle"))
        {
            if (autoTime < autoMaxTime)
            {
                autoTime += Time.deltaTime;
            }
            else
            {
                autoTime = 0;
                OnClickPoint();
            }
        }
        // In the upgrade view the model is held in OnlyIdle; outside it, a model left in OnlyIdle
        // is returned to Idle. Only the current role's model is checked.
        if (isUpdate && SelectManager.self.uiPlayers[DataManager.Instance.curPlayerI].playerStateEnum != UiPlayerState.OnlyIdle)
        {
            SelectManager.self.uiPlayers[DataManager.Instance.curPlayerI].SetAnimParam(UiPlayerState.OnlyIdle);

        }
        else if (!isUpdate && SelectManager.self.uiPlayers[DataManager.Instance.curPlayerI].playerStateEnum == UiPlayerState.OnlyIdle)
        {
            SelectManager.self.uiPlayers[DataManager.Instance.curPlayerI].SetAnimParam(UiPlayerState.Idle);

        }

    }

    public void OnClickPoint()
    {
        // Showcase animations are suppressed in the upgrade view, where the model must stay in
        // OnlyIdle.
        if (isUpdate)
        {
            return;
        }
        // Taps only react while the model is in Idle, so an animation that is already playing is
        // not interrupted.
        if (SelectManager.self.uiPlayers[DataManager.Instance.curPlayerI].curAnimatorStateInfo.IsName("Idle"))
        {
            // Half of the time the generic ShowTime animation plays; otherwise role 4 flies up,
            // role 3 shows wings, and every other role attacks.
            if (UnityEngine.Random.Range(0f, 1f) > 0.5f)
            {
                SelectManager.self.uiPlayers[DataManager.Instance.curPlayerI].SetAnimParam(UiPlayerState.ShowTime);
                return;
            }
            if (DataManager.Instance.curPlayerI == 4)
            {
                SelectManager.self.uiPlayers[DataManager.Instance.curPlayerI].SetAnimParam(UiPlayerState.FlyUp);
                return;

            }

            if (DataManager.Instance.curPlayerI == 3)
            {
                SelectManager.self.uiPlayers[DataManager.Instance.curPlayerI].SetAnimParam(UiPlayerState.ShowWing);
                return;

            }
            else
            {
                SelectManager.self.uiPlayers[DataManager.Instance.curPlayerI].SetAnimParam(UiPlayerState.Attack);
                return;

            }

        }


    }
    public void OnClickBefore()
    {
        // Swiping is disabled entirely while Version.IsApply is set.
        if (Singleton<Version>.mInstance.IsApply)
        {
            return;
        }
        selectRoleTip.gameObject.SetActive(false);
        // Adding 4 modulo 5 steps back one role with wraparound: 0 becomes 4, 3 becomes 2.
        DataManager.Instance.curPlayerI = (DataManager.Instance.curPlayerI + 4) % 5;
        if (isUpdate)
        {
            // The sub-panel is told to move in step with the selection before UpdateDisplay
            // refreshes it.
            panelAotemanUpdate.OnClickBefore();
        }
        UpdateDisplay();
        SelectManager.self.ChangeRole(isUpdate);
        // The entry animation only plays when the upgrade sub-panel is not showing.
        if (!panelAotemanUpdate.gameObject.activeInHierarchy)
        {
            SelectManager.self.SetComeIn();
        }

        if (isUpdate)
        {
            // ChangeRole brings in a different model, so the OnlyIdle state is applied again to
            // the new current role.
            SelectManager.self.uiPlayers[DataManager.Instance.curPlayerI].SetAnimParam(UiPlayerState.OnlyIdle);
        }
    }

    public void OnClickNext()
    {
        if (Singleton<Version>.mInstance.IsApply)
        {
            return;
        }
        selectRoleTip.gameObject.SetActive(false);
        // Adding 1 modulo 5 steps forward with wraparound: 4 becomes 0.
        DataManager.Instance.curPlayerI = (DataManager.Instance.curPlayerI + 1) % 5;
        if (isUpdate)
        {
            panelAotemanUpdate.OnClickNext();
        }
        UpdateDisplay();
        SelectManager.self.ChangeRole(isUpdate);
        if (!isUpdate)
        {
            SelectManager.self.SetComeIn();
        }

        if (isUpdate)
        {
            SelectManager.self.uiPlayers[DataManager.Instance.curPlayerI].SetAnimParam(UiPlayerState.OnlyIdle);
        }
    }

    public void OnClickBack()
    {
        Debug.Log("====>PanelSelectAotoman.OnClickBack===" + isUpdate.ToString());
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        // Back works in two levels: from the upgrade view it restores the camera, hides the
        // sub-panel and restores the select title and widgets; from the select view it closes this
        // panel, opens the main panel and closes SelectManager.
        if (isUpdate)
        {
            SelectManager.self.UpdateCamera(Oriv3MoveCamera, false);
            isUpdate = false;
            panelAotemanUpdate.gameObject.SetActive(false);
            BackSelfCoutine();
			textTitle.text = LanguageManager.instance.GetString("选择奥特曼");
            UpdateDisplay();
        }
        else
        {
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectAoteman);
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelMain);
            SelectManager.self.Close();
        }
    }

    public void OnClickStart()
    {
        Debug.Log("====>PanelSelectAoteman.OnClickStart==");
        SoundManager.self.SetEffectAC(SoundManager.self.N_Start);
        // An owned role proceeds to pet selection, unless Version.Jump(1) returns true. The weapon
        // and holy previews are hidden first so they do not stay visible after the panel closes.
        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave)
        {
            AllTrue(weapon, false);
            AllTrue(holy, false);
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectAoteman);
            if (!Singleton<Version>.mInstance.Jump(1))
            {
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectPet);
            }
        }
        else
        {
            // Outside two-role-choose mode an unowned role cannot start: a tip is shown and the
            // selection falls back to role 0.
            if (!DataManager.Instance.isTwoRoleChoose)
            {
                DataManager.Instance.panelShowTips.ShowWordTips(LanguageManager.instance.GetString("当前角色尚未购买！"));
                DataManager.Instance.curPlayerI = 0;
                UpdateDisplay();
                SelectManager.self.ChangeRole(isUpdate);
                return;
            }
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelIsBuy);
            // Opens the purchase dialog for the current role; its callback refreshes this panel
            // once the dialog completes.
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelIsBuy).GetComponent<PanelIsBuy>().SetBuy(1, DataManager.Instance.curPlayerI, () => { UpdateDisplay(); }, true, PanelType.PanelSelectAoteman);
        }
    }

  IEnumerator LoadData()
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelLoading);

        // Forces a garbage collection while the loading panel covers the screen, before the scene
        // load starts.
        System.GC.Collect();
        Coroutine _coroutine = null;
        _coroutine = StartCoroutine(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelLoading).GetComponent<PanelLoading>().StartLoadScene("Data"));
        // Waits for the loading panel's scene-load coroutine to finish before switching to chapter
        // selection.
        yield return _coroutine;

        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectChapter);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectAoteman);

    }
    public void OnClickLevelUp()
    {
        // In chapter 2 with the role below level 3, pressing level-up ends the current tutorial
        // step.
        if (DataManager.Instance.savePassChapterI == 2 && DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < 3)
        {
            DataManager.Instance.SetEndTeach();
        }
        SoundManager.self.SetEffectAC(SoundManager.self.level);
        // The first press only enters the upgrade view (camera move, title change, staggered
        // buttons). Later presses while in the view go straight to leveling.
        if (!isUpdate)
        {
            SelectManager.self.UpdateCamera(Goalv3MoveCamera,true);
            isUpdate = true;
            self.gameObject.SetActive(false);
            AnimatorShow.gameObject.SetActive(false);
			textTitle.text = LanguageManager.instance.GetString("角色升级");
            StartCoroutine(LevelUpCoutine());
        }
        // An argument of 1 lets RoleLevelUp open a purchase pop-up when resources are short.
        RoleLevelUp(1);
        UpdateDisplay();
        Logment.Instance.SetPageLog(false, "角色界面", "升级按钮", Singleton<UIManager>.mInstance.beforePanelName);

    }

    IEnumerator LevelUpCoutine()
    {
        // Both buttons are hidden first, so a maxed or unowned role never shows them.
        btnLevelUp2.gameObject.SetActive(false);
        btnLevelMax.gameObject.SetActive(false);
        panelAotemanUpdate.gameObject.SetActive(true);
        if (Singleton<Version>.mInstance.IsApply)
        {
            points2[0].SetActive(false);
            points2[1].SetActive(false);
            points2[2].SetActive(false);
        }
        // The buttons appear only for an owned role that is not at the level limit stored in its
        // config row for the current level.
        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave &&DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level != ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit)
        {
            // Staggered reveal: the level-up button appears after 0.1 s and the max button 0.2 s
            // later.
            yield return new WaitForSeconds(0.1f);
            btnLevelUp2.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.2f);
            btnLevelMax.gameObject.SetActive(true);
            // The upgrade tutorial starts once, in chapter 2, while the role is below level 3 and
            // the level-up tutorial is not yet done.
            if (DataManager.Instance.savePassChapterI == 2 && DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < 3 && !DataManager.Instance.isTeachLevelUp)
            {
                DataManager.Instance.SetStartTeach(upgrade1);
            }
        }
    }

    /// <summary>
    /// Runs synchronously from OnClickBack, turning the select view back on.
    /// </summary>
    void BackSelfCoutine()
    {
        self.gameObject.SetActive(true);
        AnimatorShow.gameObject.SetActive(true);
        // The guiding finger only appears before the first chapter has been recorded as passed.
        if (DataManager.Instance.savePassChapterI < 0)
        {
            DataManager.Instance.ShowFinger(tipInfoStart);
        }
    }
    //饰品按键
    public void OnClickGift()
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGift);
    }

    //武器
    public void OnClickWeapon()
    {
        Logment.Instance.SetPageLog(false, "角色界面", "武器按钮", Singleton<UIManager>.mInstance.beforePanelName);
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectAoteman);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelWeapon);
    }

    //神器
    public void OnclickHoly()
    {
        Logment.Instance.SetPageLog(false, "角色界面", "神器按钮", Singleton<UIManager>.mInstance.beforePanelName);

        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectAoteman);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelHoly);

        // Unlike OnClickWeapon, opening the holy panel also resets SelectManager to page 1 and
        // closes it.
        SelectManager.self.nowPage = 1;
        SelectManager.self.Close();
    }

    public void OnclickDraw()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelDraw);
    }

    public void OnclickVip()
    {
        Debug.Log("====>PanelSelectAotoman.OnclickVip===");
        // Calls a static method on a native Android class; on any failure, including platforms
        // without that class, the exception is caught and only logged.
        try
        {
            AndroidJavaClass jc =
                new AndroidJavaClass("com.ralvelio.MotoHillBikeRacing.AddMoreGame");
            jc.CallStatic("JumpLeisureSubject");
        }
        catch
        {
            Debug.Log("====> MenuController.Start===没找到JumpLeisureSubject");
        }
    }
    public void OnClickAchievement()
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelAchieve);
    }
    //技能
    public void OnclickSkill()
    {
        Logment.Instance.SetPageLog(false, "角色界面", "技能按钮", Singleton<UIManager>.mInstance.beforePanelName);

        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectAoteman);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSkill);
        SelectManager.self.nowPage = 1;
        SelectManager.self.Close();
    }

   

    public void OnclickBuy()
    {
        Debug.Log("====>PanelSelectAoteman.OnclickBuy==" + Payment.Instance.GetPayConfigItem(DataManager.Instance.GetPlayerItemId(DataManager.Instance.curPlayerI), 1, DealPayReason.ForItem).priceInRMB);
        // Roles priced in RMB first query a native Android tool. A result of 0 shows a toast with
        // the PlayerPrefs count and stops. If the call throws, the exception is ignored and the
        // purchase continues.
        if (Payment.Instance.GetPayConfigItem(DataManager.Instance.GetPlayerItemId(DataManager.Instance.curPlayerI), 1, DealPayReason.ForItem).priceInRMB > 0)
        {
            try
            {
                AndroidJavaClass jc =
                    new AndroidJavaClass("com.kdivs.KdTool");
                if (jc.CallStatic<int>("getBlack") == 0)
                {
                    jc.CallStatic("toast", "观看视频广告次数不足15次," + "当前已观看" + PlayerPrefs.GetInt("zjzvideotimes", 0) + "次,暂不可领取");
                    return;
                }
            }
            catch
            {

            }
        }

        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelIsBuy);
        // The false argument here differs from the true passed by OnClickStart for the same
        // dialog.
        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelIsBuy).GetComponent<PanelIsBuy>().SetBuy(1, DataManager.Instance.curPlayerI,  () => { UpdateDisplay(); }, false, PanelType.PanelSelectAoteman);
        Logment.Instance.SetPageLog(false, "角色界面", "购买按钮", Singleton<UIManager>.mInstance.beforePanelName);
    }


    public void OnClickMax()
    {
        // The same native query gates one-tap max. A result of 0 stops with a toast; an exception
        // lets the method continue.
        try
        {
            AndroidJavaClass jc =
                new AndroidJavaClass("com.kdivs.KdTool");
            if (jc.CallStatic<int>("getBlack") == 0)
            {
                jc.CallStatic("toast", "观看视频广告次数不足5次," + "当前已观看" + PlayerPrefs.GetInt("zjzvideotimes", 0) + "次,暂不可领取");
                return;
            }
        }
        catch
        {

        }

        // Chapter 2 shows a guiding finger that is hidden on this press.
        if (DataManager.Instance.savePassChapterI == 2)
        {
            DataManager.Instance.HideFinger();
        }
        Debug.Log("====>PanelSelectAoteman.OnClickMax==YiJianManJi=");
        SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
        // The level limit comes from the config row for the current level. The level is set to
        // that limit, and stageI is then read from the row at the new level, because the level
        // field has already changed by then. A role already at the limit is only redisplayed.
        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit)
        {
            DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit;
            DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].stars;
            DataManager.Instance.SetSaveData();
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(1);
        }
        UpdateDisplay();
    }

    /// <summary>
    /// 打开武器界面 切换到武器
    /// 打开神器界面 切换到天赋
    /// </summary>
    public void OnClickWeaponHoly()
    {
        // Both branches open the weapon panel with newWeaponI, which DisplayWeaponHoly sets to the
        // preview's weapon.
        if (isShowNewWeapon)
        {
            Logment.Instance.SetPageLog(false, "角色界面", "武器模型", Singleton<UIManager>.mInstance.beforePanelName);
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectAoteman);
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelWeapon);
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelWeapon).GetComponent<PanelWeapon>().OnClickChangeWeapon(newWeaponI);
        }
        else
        {
            Logment.Instance.SetPageLog(false, "角色界面", "武器模型", Singleton<UIManager>.mInstance.beforePanelName);
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectAoteman);
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelWeapon);
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelWeapon).GetComponent<PanelWeapon>().OnClickChangeWeapon(newWeaponI);
        }
        
        UpdateDisplay();
    }
    /// <summary>
    /// 选择展示的武器
    /// </summary>
    /// <param name="kind"></param>
    /// <param name="index"></param>
    public void InitWeaponHoly(int kind, int index)
    {
        // Every preview is hidden first, so at most one stays visible; a kind other than 1 or 2
        // leaves all hidden.
        AllTrue(weapon, false);
        AllTrue(holy, false);
        switch (kind)
        {
            case 1:
                {
                    DisplayWeapon(index);
                }
                break;
            case 2:
                {
                    DisplayHoly(index);
                }
                break;
        }
    }
    private void DisplayWeapon(int index)
    {
        // The flat index is role × weapons per role + weapon index. For role 2 with 4 weapons,
        // weapon 1 is element 9.
        weapon[DataManager.Instance.curPlayerI * (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons.Length) + index].SetActive(true);
    }
    private void DisplayHoly(int index)
    {
        // Holy previews are indexed directly, without a per-role offset.
        holy[index].SetActive(true);
    }
    private void AllTrue(GameObject[] obj, bool isAllTrue)
    {
        for (int i = 0; i < obj.Length; i++)
        {
            obj[i].SetActive(isAllTrue);
        }

    }
    private void DisplayWeaponHoly()
    {

        objLineHoly.SetActive(false);
        objLineWeapon.SetActive(false);
        objEffectWeapon.SetActive(false);
        objEffectHoly.SetActive(false);
        isShowNewWeapon = false;
        isShowNewHoly = false;

       // Defaults the preview to the role's equipped weapon.
       newWeaponI = (int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI;

        // When the role's last weapon is not owned, that weapon is previewed instead, and clicking
        // the preview opens it in the weapon panel.
        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons.Length - 1].isHave == false)
        {
            objLineWeapon.SetActive(true);
            objEffectWeapon.SetActive(true);
            InitWeaponHoly(1, (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons.Length - 1));
            isShowNewWeapon = true;


           newWeaponI = (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons.Length - 1);
        }
        // Otherwise the equipped weapon is previewed.
        if (!isShowNewWeapon && !isShowNewHoly)
        {
            objLineWeapon.SetActive(true);
            objEffectWeapon.SetActive(true);
            InitWeaponHoly(1, newWeaponI);
        }
    }

    public void UpdateDisplay()
    {
        Debug.Log("====>PanelSelectAoteman.UpdateDisplay111===");
        // Three layouts: an owned role below its limit shows upgrade costs, an owned role at its
        // limit shows the max content, and an unowned role shows buy prices.
        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave)
        {
            buyContent.gameObject.SetActive(false);
            if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level >= ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit)
            {
                upGradeContent.gameObject.SetActive(false);
                maxContent.gameObject.SetActive(true);
            }
            else
            {
                upGradeContent.gameObject.SetActive(true);
                maxContent.gameObject.SetActive(false);

                Hero_Data data = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level];
                // Cost display precedence: crystal (labelled as an advance), then diamond, then
                // coin. A coin cost of 0 shows the localized free label instead of a number.
                if (data.costCrystal > 0)
                {
                    gObjCoin.SetActive(false);
                    gObjCrystal.SetActive(true);
                    gObjDiamond.SetActive(false);
                    textLevelUp.text = LanguageManager.instance.GetString("进 阶");
                    textCryStal.text = data.costCrystal.ToString();
                }
                else
                {
                    gObjCrystal.SetActive(false);
                    textLevelUp.text = LanguageManager.instance.GetString("升 级");
                    if (data.costDaimond > 0)
                    {
                        gObjCoin.SetActive(false);
                        gObjDiamond.SetActive(true);
                        textDiamond.text = data.costDaimond.ToString();
                    }
                    else
                    {
                        gObjCoin.SetActive(true);
                        gObjDiamond.SetActive(false);
                        if (data.costCoin > 0)
                        {
                            textCoin.text = data.costCoin.ToString();
                        }
                        else
                        {
                            textCoin.text = LanguageManager.instance.GetString("免费");
                        }
                    }
                }
            }
            
        }
        else
        {
            Debug.Log("====>PanelSelectAoteman.UpdateDisplay222===");
            buyContent.gameObject.SetActive(true);
            upGradeContent.gameObject.SetActive(false);
            maxContent.gameObject.SetActive(false);

            LPayItem payItem = Payment.Instance.GetPayConfigItem(DataManager.Instance.GetPlayerItemId(DataManager.Instance.curPlayerI), 1, DealPayReason.ForItem);
            // A positive RMB price shows both RMB price labels; otherwise both labels show the
            // diamond price.
            if (payItem.priceInRMB > 0)
            {
                Debug.Log("====>PanelSelectAoteman.UpdateDisplay333===");
                obj_RMBBuy[0].SetActive(true);
                obj_RMBBuy[1].SetActive(true);
                textRMBBuy[0].text = string.Format(LanguageManager.instance.GetString("{0} 元"), payItem.priceInRMB);
                textRMBBuy[1].text = string.Format(LanguageManager.instance.GetString("{0}元 购买"), payItem.priceInRMB);
                obj_DiamondBuy[0].SetActive(false);
                obj_DiamondBuy[1].SetActive(false);
            }
            else
            {
                Debug.Log("====>PanelSelectAoteman.UpdateDisplay444===");
                obj_RMBBuy[0].SetActive(false);
                obj_RMBBuy[1].SetActive(false);
                obj_DiamondBuy[0].SetActive(true);
                obj_DiamondBuy[1].SetActive(true);
                textDiamondBuy[0].text = payItem.priceInDiamond.ToString();
                textDiamondBuy[1].text = payItem.priceInDiamond.ToString();
            }
        }

        DataManager.Instance.GetPower();

        // The previous target becomes the starting point of the count, so each refresh animates
        // from the last shown power. On the first call powerNum is 0, so the count starts from 0.
        powerNumNow = powerNum;
        powerBefore = powerNum;
        powerNum = DataManager.fighterPower[DataManager.Instance.curPlayerI];
        // Equal values also show the down arrow, but Update hides both arrows on its first frame
        // because the count is already at its target.
        if (powerNum > powerNumNow)
        {
            objUpPower.SetActive(true);
            objDownPower.SetActive(false);
        }
        else
        {
            objUpPower.SetActive(false);
            objDownPower.SetActive(true);
        }
        UpdatePower();
        isDisplayGrade = true;

        for (int i = 0; i < imgName.Length; i++)
        {
            imgName[i].gameObject.SetActive(DataManager.Instance.curPlayerI == i);
        }
        // Only the current role's level label is rewritten; the others keep their old text.
        for (int i = 0; i < textLevel.Length; i++)
        {
            if (DataManager.Instance.curPlayerI == i)
            {
                textLevel[i].text = string.Format("{0}:{1}", LanguageManager.instance.GetString("等级"), DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level);
            }
        }
        for (int i = 0; i < textRelationName.Length; i++)
        {
            // The string arrays are read at the same index as the label arrays; only an empty
            // array skips the copy.
            if (stringRelationName.Length != 0)
            {
                if (stringRelationName[i] != null)
                {
                    textRelationName[i].text = stringRelationName[i];
                }
            }
        }
        for (int i = 0; i < textRelationContent.Length; i++)
        {
            if (stringRelationContent.Length != 0)
            {
                if (stringRelationContent[i] != null)
                {
                    textRelationContent[i].text = stringRelationContent[i];
                }
            }
        }
        // Roles 0 and 2 use grade sprite 1; roles 1, 3 and 4 use grade sprite 2.
        switch (DataManager.Instance.curPlayerI)
        {
            case 0:
            case 2:
                imgGrade.sprite = spSort[1];
                break;
            case 1:
            case 3:
                imgGrade.sprite = spSort[2];
                break;
            case 4:
                imgGrade.sprite = spSort[2];
                break;
        }

        for (int i = 0; i < points.Length; i++)
        {
            points[i].SetActive(DataManager.Instance.curPlayerI == i);
        }
        for (int i = 0; i < points2.Length; i++)
        {
            points2[i].SetActive(DataManager.Instance.curPlayerI == i);
        }

        SelectManager.self.UpdateWeapon();
        // The sub-panel is refreshed only while it is active in the hierarchy.
        if (panelAotemanUpdate.gameObject.activeInHierarchy)
        {
            panelAotemanUpdate.UpdateDisplay();
        }
        DisplayWeaponHoly();
        Debug.Log("====>PanelSelectAoteman.UpdateDisplay111===" + gameObject.transform.FindChild("AnimatorHide/Self/MiddleDown/btn_buy/Cost/diamond/num").
           gameObject.GetComponent<Text>().text);
        Debug.Log("====>PanelSelectAoteman.UpdateDisplay444===" + gameObject.transform.FindChild("AnimatorHide/Self/MiddleDown/btn_buy/Cost/diamond").transform.position);
        // The diamond cost widget is moved to world x = 2 and z = 0, keeping its y. The RMB widget
        // below goes to x = 3.5. Both are found by hierarchy path on each refresh.
        gameObject.transform.FindChild("AnimatorHide/Self/MiddleDown/btn_buy/Cost/diamond").transform.position = new Vector3(2, gameObject.transform.FindChild("AnimatorHide/Self/MiddleDown/btn_buy/Cost/diamond").transform.position.y, 0);

        Debug.Log("====>PanelSelectAoteman.UpdateDisplay222===" + gameObject.transform.FindChild("AnimatorHide/Self/MiddleDown/btn_buy/Cost/num").
			gameObject.GetComponent<Text>().text);
        Debug.Log("====>PanelSelectAoteman.UpdateDisplay333===" + gameObject.transform.FindChild("AnimatorHide/Self/MiddleDown/btn_buy/Cost/RMB/num").
           gameObject.GetComponent<Text>().fontSize);
        Debug.Log("====>PanelSelectAoteman.UpdateDisplay555===" + gameObject.transform.FindChild("AnimatorHide/Self/MiddleDown/btn_buy/Cost/RMB").
           position );
        gameObject.transform.FindChild("AnimatorHide/Self/MiddleDown/btn_buy/Cost/RMB").
         position = new Vector3(3.5f, gameObject.transform.FindChild("AnimatorHide/Self/MiddleDown/btn_buy/Cost/RMB").transform.position.y, 0);
        // The RMB count label is overwritten with a PlayerPrefs counter shown out of 15, replacing
        // the price text set above.
        gameObject.transform.FindChild("AnimatorHide/Self/MiddleDown/btn_buy/Cost/RMB/num").
            gameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("zjzvideotiems", 0) + "/15 领取";
    }

    private void UpdatePower()
    {
        // Clamped to 0–999999 so the value fits in the six digit images.
        if (powerNumNow > 999999)
        {
            powerNumNow = 999999;
        }
        else if (powerNumNow < 0)
        {
            powerNumNow = 0;
        }
        // Every digit image is cleared first, so a shorter number leaves no stale digits.
        for (int i = 0; i < 6; i++)
        {
            imgFightNum[i].gameObject.SetActive(false);
        }

        // Digit count is floor(log10(n)) + 1, and digit i is (n / 10^i) % 10. For 4321, log10 is
        // about 3.64, giving 4 digits: index 0 shows 1 and index 3 shows 4.
        for (int i = 0; i < (int)(Mathf.Log10(powerNumNow) + 1); i++)
        {
            imgFightNum[i].gameObject.SetActive(true);
            imgFightNum[i].overrideSprite = spriteNum[(powerNumNow / (int)Mathf.Pow(10, i)) % 10];
        }
    }

    public void RoleLevelUp(int i)
    {
        // Costs come from the config row for the role's current level, read before any increment.
        ItemIdEnum forItemID = DataManager.Instance.GetPlayerItemId(DataManager.Instance.curPlayerI);
        Hero_Data hero_Data = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level];
        // The retry callback pre-decrements the captured i, so a retry runs with i = 0 and cannot
        // open another pop-up if resources are still short.
        Action action = () => RoleLevelUp(--i);
        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < hero_Data.levelLimit)
        {
            #region 升级 水晶部分
            if (hero_Data.costCrystal > 0)
            {
                // With too few crystals and i not 0, a pop-up offers the shortfall. On confirm,
                // each missing crystal costs 50 diamonds: a cost of 10 with 4 held means 6 missing
                // and 300 diamonds.
                if (Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count < hero_Data.costCrystal)
                {
                    if (i != 0)
                    {
                        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().InitBuy(4, hero_Data.costCrystal - Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count, () =>
                        {
                            // If the diamonds cover the converted cost, those diamonds and all
                            // remaining crystals are spent and the crystal step completes through
                            // LevelUp0.
                            if (Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count >= (hero_Data.costCrystal - Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count) * 50)
                            {
                                Payment.Instance.UseItem(ItemIdEnum.ZuanShi, (hero_Data.costCrystal - Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count) * 50, itemIdEnum: forItemID);
                                Payment.Instance.UseItem(ItemIdEnum.AoTeShuiJing, Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count, itemIdEnum: forItemID);
                                LevelUp0(hero_Data, forItemID);
                            }
                            else
                            {
                                Action action4 = () =>
                                {
                                    if ((hero_Data.costCrystal - Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count) * 50 <= Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count)
                                    {
                                        Payment.Instance.UseItem(ItemIdEnum.ZuanShi, (hero_Data.costCrystal - Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count) * 50, itemIdEnum: forItemID);
                                        Payment.Instance.UseItem(ItemIdEnum.AoTeShuiJing, Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count, itemIdEnum: forItemID);
                                        LevelUp0(hero_Data, forItemID);
                                    }
                                };
                                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                                // Otherwise a diamond pop-up asks for the gap, for example 300 −
                                // 120 = 180, and action4 rechecks the balances before spending.
                                Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().InitBuy(3, (hero_Data.costCrystal - Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count) * 50 - Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count, action4);
                            }


                        });
                    }
                }
                else
                {
                    // Crystals suffice but coins are short: the coin pop-up's callback spends the
                    // coin and crystal costs and completes through LevelUp0.
                    if (Payment.Instance.GetItem(ItemIdEnum.JinBi).Count < hero_Data.costCoin)
                    {
                        if (i != 0)
                        {
                            Action action2 = () =>
                            {
                                Payment.Instance.UseItem(ItemIdEnum.JinBi, hero_Data.costCoin, itemIdEnum: forItemID);
                                Payment.Instance.UseItem(ItemIdEnum.AoTeShuiJing, hero_Data.costCrystal, itemIdEnum: forItemID);
                                LevelUp0(hero_Data, forItemID);
                            };
                            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().InitBuy(2, hero_Data.costCoin - Payment.Instance.GetItem(ItemIdEnum.JinBi).Count, action2);

                        }
                    }
                    else
                    {
                        // Both suffice: crystals and coins are spent immediately and LevelUp0
                        // advances the stage.
                        Payment.Instance.UseItem(ItemIdEnum.AoTeShuiJing, hero_Data.costCrystal, itemIdEnum: forItemID);
                        Payment.Instance.UseItem(ItemIdEnum.JinBi, hero_Data.costCoin, itemIdEnum: forItemID);
                        LevelUp0(hero_Data, forItemID);
                    }


                }
            }
            #endregion
            #region 升级，钻石，金币部分
            else if (Payment.Instance.GetItem(ItemIdEnum.JinBi).Count < hero_Data.costCoin)
            {
                if (i != 0)
                {
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                    Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().InitBuy(2, hero_Data.costCoin - Payment.Instance.GetItem(ItemIdEnum.JinBi).Count, action);

                }
            }
            else if (Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count < hero_Data.costDaimond)
            {
                if (i != 0)
                {
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                    Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().InitBuy(3, hero_Data.costDaimond - Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count, action);
                }
            }
            #endregion
            else
            {
                // All costs are covered: the level rises and all three costs are deducted, using
                // the row read before the increment.
                DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level++;
                Payment.Instance.UseItem(ItemIdEnum.JinBi, hero_Data.costCoin, forItemID);
                Payment.Instance.UseItem(ItemIdEnum.ZuanShi, hero_Data.costDaimond, forItemID);
                Payment.Instance.UseItem(ItemIdEnum.AoTeShuiJing, hero_Data.costCrystal, forItemID);

                UIStart.instance.WaitTips(base.transform, 0);

                UpdateDisplay();
                if (isUpdate)
                {
                    panelAotemanUpdate.UpdateDisplay();
                    // SwitchPower runs 1.5 s later, and only if the upgrade view is still open at
                    // that moment.
                    Tool.SetCoroutine(this, delegate
                    {
                        if (isUpdate)
                        {
                            panelAotemanUpdate.SwitchPower();
                        }
                    }, 1.5f);
                }
                // Reaching level 3 during chapter 2 completes the level-up tutorial once and
                // points to the max button through tipInfoMax.
                if (DataManager.Instance.savePassChapterI == 2 && DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level >= 3 && !DataManager.Instance.isTeachLevelUp)
                {
                    DataManager.Instance.isTeachLevelUp = true;
                    DataManager.Instance.SetEndTeach();
                    DataManager.Instance.ShowFinger(tipInfoMax);
                }
            }
            // Saving and recalculating power happen on every path below the limit, including when
            // only a pop-up was opened.
            DataManager.Instance.SetSaveData();
            DataManager.Instance.GetPower();
        }
    }

    void LevelUp0(Hero_Data hero_Data, ItemIdEnum forItemID)
    {
        // A crystal step advances both stageI and level. Data is saved before PanelGetNew is
        // initialized, and the display refresh waits for that panel's callback.
        DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI++;
        DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level++;
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
        DataManager.Instance.SetSaveData();
        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(1, () =>
         {
             UpdateDisplay();
             if (isUpdate)
             {
                 panelAotemanUpdate.UpdateDisplay();
                 Tool.SetCoroutine(this, () =>
                 {
                     if (isUpdate)
                     {
                         panelAotemanUpdate.SwitchPower();
                     }
                 }, 1.5f);
             }
         });
    }

    public void onClickAppoint()
    {
        Debug.Log("====>PanelSelectAoteman.onClickAppoint====");
        try
        {
            AndroidJavaClass jc =
                new AndroidJavaClass("com.kdivs.KdTool");
            // A native query result of 0 shows a toast and stops; an exception from the call is
            // ignored.
            if (jc.CallStatic<int>("getBlack") == 0)
            {
                jc.CallStatic("toast", "暂无广告");
                return;
            }
        }
        catch
        {

        }

        // Stops once the count of times this panel was shown reaches the configured limit for this
        // video reward.
        if (DataManager.Instance.curAppointPanelShowCnt >= DataManager.Instance.appointVideoCntConfig)
        {
            DataManager.Instance.panelShowTips.ShowWordTips(LanguageManager.instance.GetString("DayCntNotEnough"));
            return;
        }
        // The reward flow is delegated to DataManager with −2 and AppointVideoGetAward as the
        // award callback.
        DataManager.Instance.OnVideoGiftPackgeClick(-2, transform, DataManager.Instance.AppointVideoGetAward , null);
    }
}
