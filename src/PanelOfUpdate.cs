/*
 * Shows the current hero's upgrade screen and spends items to raise its level. UpdateDisplay loads
 * the config row for the hero's current level into heroData and redraws costs, name, level,
 * portrait and frame; every action ends by calling it, either directly or through a callback. The
 * level-up button charges heroData's costs through Payment and opens PanelTanChu purchase prompts
 * when an item is short. The max button jumps straight to the level limit after a native check.
 * Heroes that are not owned go to PanelIsBuy instead, and heroData is set only by UpdateDisplay,
 * which Start runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PanelOfUpdate : MonoBehaviour
{
    public Prosperity prosperity;
    public Button btnBack;
    public Button btnLevelUp;
    public Button btnLevelMax;
    public GameObject objMax;
    public Image imgProtrait;
    public Sprite[] spProtrait;
    public Image imgKuang;
    public Sprite[] spKuang;
    public Image imgSabc;
    public Sprite[] spSab;
    public Text textName;
    public Text textLevel;
    public UpdateRole[] player;
    public GameObject gObjCoin;
    public GameObject gObjCrystal;
    public GameObject gObjDiamond;
    public Text textCoin;
    public Text textCryStal;
    public Text textDiamond;
    public Text textLevelUp;
    private Hero_Data heroData;
    public TeachStep upgrade;
    public TipInfo tipInfoMax;

    void Start()
    {
        EventTriggerListener.Get(this.btnBack.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(this.btnLevelUp.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(this.btnLevelMax.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        // Player index 0 shows spSab[1] and every other index shows spSab[2].
        if (DataManager.Instance.curPlayerI == 0)
            imgSabc.sprite = spSab[1];
        else
            imgSabc.sprite = spSab[2];
        // Only the role model matching curPlayerI stays active, and that model is switched to its
        // idle animation.
        for (int i = 0; i < player.Length; i++)
        {
            player[i].gameObject.SetActive(DataManager.Instance.curPlayerI == i);
        }
        player[DataManager.Instance.curPlayerI].SetAnima("OnlyIdle");
        // The upgrade tutorial starts only when the game panel exists, allows the death tutorial,
        // and the hero is at level 1 or below. OnClickLevelUp ends it under the same conditions.
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.GamePanel) && Singleton<UIManager>.mInstance.panelGame.isCanSetDeadTeach)
        {
            if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level <= 1)
            DataManager.Instance.SetStartTeach(upgrade);
        }
        UpdateDisplay();
    }
    void OnEnable()
    {
        // Pushes a back action onto the shared list; OnDisable pops the last entry, so panels must
        // close in reverse order of opening for each pop to match its push.
        Singleton<UIManager>.mInstance.PanelAction.Add(() => { OnClickBack(); });
    }
    void OnDisable()
    {
        if (Singleton<UIManager>.mInstance.PanelAction.Count >= 1) Singleton<UIManager>.mInstance.PanelAction.RemoveAt(Singleton<UIManager>.mInstance.PanelAction.Count - 1);
    }

    /// <summary>
    /// 按钮事件
    /// </summary>
    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == this.btnBack.gameObject)
        {
            OnClickBack();
        }
        else if (go == this.btnLevelUp.gameObject)
        {
            OnClickLevelUp();
        }
        else if (go == this.btnLevelMax.gameObject)
        {
            OnClickLevelMax();
        }
    }

    /// <summary>
    /// 升级
    /// </summary>
    public void OnClickLevelUp()
    {
        if (!DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave)
        {
            // A hero that is not owned opens the buy dialog instead of levelling.
            RoleBuy();
        }
        else
        {
            if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.GamePanel) != null && Singleton<UIManager>.mInstance.panelGame.isCanSetDeadTeach && DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level <= 1)
            {
                DataManager.Instance.SetEndTeach();
            }
            SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
            // Passing 1 allows one round of purchase prompts. The retry callback calls LevelUp
            // with 0, which suppresses further prompts.
            LevelUp(1);
        }

        Logment.Instance.SetPageLog(false, "角色升级界面", "升级按钮", Singleton<UIManager>.mInstance.beforePanelName);
    }

    /// <summary>
    /// i counts how many prompt rounds remain. The coin and diamond prompts get callback, which
    /// decrements i and calls LevelUp again, so after a purchase the level-up is retried with 0: it
    /// pays if enough is now held, otherwise it stops without asking again. A hero already at
    /// heroData.levelLimit is not charged, but it is still redrawn.
    /// </summary>
    private void LevelUp(int i)
    {
        Action callback = () => { i--; LevelUp(i); };
        ItemIdEnum itemId = DataManager.Instance.GetPlayerItemId(DataManager.Instance.curPlayerI);
        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < heroData.levelLimit)
        {
            // Advance path: when costCrystal is positive, the crystal and coin costs apply and
            // success goes through LevelUp0, which also raises stageI.
            if (heroData.costCrystal > 0)
            {
                if (Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count < heroData.costCrystal)
                {
                    if (i != 0)
                    {
                        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                        var p = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                        Action doMethod = () =>
                        {
                            // The missing AoTeShuiJing is paid in ZuanShi at 50 per unit. For
                            // example, costCrystal 10 with 4 held needs (10 - 4) * 50 = 300. The
                            // crystal held is then spent to zero, and this path charges no JinBi.
                            if (Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count >= (heroData.costCrystal - Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count) * 50)
                            {
                                Payment.Instance.UseItem(ItemIdEnum.ZuanShi, (heroData.costCrystal - Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count) * 50, itemId);
                                Payment.Instance.UseItem(ItemIdEnum.AoTeShuiJing, Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count, itemId);
                                LevelUp0(heroData, itemId);
                            }
                            else
                            {
                                Action doMethod0 = () =>
                                {
                                    if ((heroData.costCrystal - Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count) * 50 <= Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count)
                                    {
                                        Payment.Instance.UseItem(ItemIdEnum.ZuanShi, (heroData.costCrystal - Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count) * 50, itemId);
                                        Payment.Instance.UseItem(ItemIdEnum.AoTeShuiJing, Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count, itemId);
                                        LevelUp0(heroData, itemId);
                                    }
                                };
                                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                                var p0 = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                                // This second prompt asks for the ZuanShi still missing, for
                                // example 300 needed with 120 held requests 180. doMethod0 checks
                                // again and pays only if enough is held by then.
                                p0.InitBuy(3, (heroData.costCrystal - Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count) * 50 - Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count, doMethod0);
                            }
                        };
                        // The first prompt's amount is the AoTeShuiJing shortfall, and doMethod is
                        // handed to it as its action.
                        p.InitBuy(4, heroData.costCrystal - Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count, doMethod);
                    }
                }
                else if (Payment.Instance.GetItem(ItemIdEnum.JinBi).Count < heroData.costCoin)
                {
                    if (i != 0)
                    {
                        Action doMethod = () =>
                        {
                            // Crystal was sufficient here, so the action charges the full crystal
                            // and coin costs without checking the coin count again.
                            Payment.Instance.UseItem(ItemIdEnum.AoTeShuiJing, heroData.costCrystal, itemId);
                            Payment.Instance.UseItem(ItemIdEnum.JinBi, heroData.costCoin, itemId);
                            LevelUp0(heroData, itemId);
                        };
                        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                        var p = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                        p.InitBuy(2, heroData.costCoin - Payment.Instance.GetItem(ItemIdEnum.JinBi).Count, doMethod);
                    }
                }
                else
                {
                    Payment.Instance.UseItem(ItemIdEnum.AoTeShuiJing, heroData.costCrystal, itemId);
                    Payment.Instance.UseItem(ItemIdEnum.JinBi, heroData.costCoin, itemId);
                    LevelUp0(heroData, itemId);
                }
            }
            else if (Payment.Instance.GetItem(ItemIdEnum.JinBi).Count < heroData.costCoin)
            {
                if (i != 0)
                {
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                    var p = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                    p.InitBuy(2, heroData.costCoin - Payment.Instance.GetItem(ItemIdEnum.JinBi).Count, callback);
                }
            }
            else if (Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count < heroData.costDaimond)
            {
                if (i != 0)
                {
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                    var p = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                    p.InitBuy(3, heroData.costDaimond - Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count, callback);
                }
            }
            else
            {
                // Only level rises here, not stageI. All three costs are charged, and costCrystal
                // is not positive on this path.
                DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level++;
                Payment.Instance.UseItem(ItemIdEnum.JinBi, heroData.costCoin, itemId);
                Payment.Instance.UseItem(ItemIdEnum.ZuanShi, heroData.costDaimond, itemId);
                Payment.Instance.UseItem(ItemIdEnum.AoTeShuiJing, heroData.costCrystal, itemId);
                UIStart.instance.WaitTips(transform, 0);
            }
            // Saving and the power recalculation run on every path below the limit, including
            // paths that only opened a prompt.
            DataManager.Instance.SetSaveData();
            DataManager.Instance.GetPower();
        }
        // This flag is set even when nothing was charged, before the redraw.
        prosperity.isInLevelUp = true;
        UpdateDisplay();
    }

    /// <summary>
    /// 满级
    /// </summary>
    public void OnClickLevelMax()
    {
        if (!DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave)
        {
            RoleBuy();
        }
        else
        {
            // A native Android static call gates the max jump. A result of 0 shows a toast with
            // the stored view count and returns. Any exception, such as when no Android class is
            // available, is swallowed and the jump goes ahead.
            try
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.kdivs.KdTool");
                int isclickmax = jc.CallStatic<int>("getBlack");
                if (isclickmax == 0)
                {
                    jc.CallStatic("toast", "观看视频广告次数不足5次,当前已观看" + PlayerPrefs.GetInt("zjzvideotimes", 0) + "次,暂不可领取");
                    return;
                }
            }
            catch { }

            if (DataManager.Instance.isNoDead)
                DataManager.Instance.HideFinger();
            Debug.Log("====>PanelOfUpdate.OnClickLevelMax===");
            SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
            // The limit comes from the config row at the current level. For example, level 5 with
            // a levelLimit of 30 jumps to 30.
            if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit)
            {
                // The star count from before the jump is kept for the MaxStar animation.
                int beforeStarI = DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI;
                DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit;
                // This runs after the level is set, so the stars come from the row at the new
                // level.
                DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].stars;
                DataManager.Instance.SetSaveData();
                DataManager.Instance.GetPower();
                // The buttons switch to the max state at once. UpdateDisplay runs again when the
                // MaxStar coroutine calls back.
                btnLevelUp.gameObject.SetActive(false);
                btnLevelMax.gameObject.SetActive(false);
                objMax.SetActive(true);
                PanelAotemanUpdate.beforeAtmI = DataManager.Instance.curPlayerI;
                StartCoroutine(prosperity.MaxStar(beforeStarI, () => { UpdateDisplay(); }));
            }
            else
            {
                UpdateDisplay();
            }
        }
    }

    private void BuyLevelMax()
    {
        // Performs the same max-level jump as OnClickLevelMax, but gated on a YiJianManJi purchase
        // whose result code is Success rather than on the native check. Any other result changes
        // nothing.
        Payment.Instance.StartBuyItem(ItemIdEnum.YiJianManJi, (payResult, num, payType) =>
        {
            if (payResult.code == PayResultCode.Success)
            {
                SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
                if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit)
                {
                    int beforeStarI = DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI;
                    DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit;
                    DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].stars;
                    DataManager.Instance.SetSaveData();
                    DataManager.Instance.GetPower();
                    btnLevelUp.gameObject.SetActive(false);
                    btnLevelMax.gameObject.SetActive(false);
                    objMax.SetActive(true);
                    PanelAotemanUpdate.beforeAtmI = DataManager.Instance.curPlayerI;
                    StartCoroutine(prosperity.MaxStar(beforeStarI, () => { UpdateDisplay(); }));
                }
                else
                {
                    UpdateDisplay();
                }
            }
        }, true);
    }

    private void RefreshDisplay()
    {
        UpdateDisplay();
    }

    /// <summary>
    /// 返回
    /// </summary>
    public void OnClickBack()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        // Time is unpaused before the panel closes.
        TimeScale.SetPause(false);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelAotemanUpdate2);
        // After closing, only the first matching case runs. An open failure panel is refreshed and
        // set back to unit scale. Otherwise, during the death tutorial, a free revive is given.
        // Otherwise, when the game panel exists and its revive widget is hidden, Dead is called.
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelFailure))
        {
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelFailure).GetComponent<PanelFailure>().UpdateDisplay();
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelFailure).transform.localScale = new Vector3(1, 1, 1);
        }
        else if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.GamePanel) != null && Singleton<UIManager>.mInstance.panelGame.isCanSetDeadTeach)
        {
            Singleton<UIManager>.mInstance.panelGame.SetFreeRevive();
        }
        else if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.GamePanel) != null && !Singleton<UIManager>.mInstance.panelGame.tfRevive.gameObject.activeSelf)
        {
            Singleton<UIManager>.mInstance.panelGame.Dead();
        }
    }

    /// <summary>
    /// 购买
    /// </summary>
    public void RoleBuy()
    {
        Debug.Log("====>PanelOfUpdate.RoleBuy==");
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelIsBuy);
        // The dialog's completion action redraws this panel, so a newly owned hero shows its
        // costs.
        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelIsBuy).GetComponent<PanelIsBuy>().SetBuy(1, DataManager.Instance.curPlayerI, () => { UpdateDisplay(); }, true, PanelType.PanelSelectAoteman);
    }

    private void UpdateDisplay()
    {
        // Config rows are indexed first by hero and then by the saved level cast to int.
        heroData = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level];
        // When the level equals that row's levelLimit, both buttons hide and the max marker shows.
        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level == ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit)
        {
            btnLevelUp.gameObject.SetActive(false);
            btnLevelMax.gameObject.SetActive(false);
            objMax.SetActive(true);
        }
        else
        {
            btnLevelUp.gameObject.SetActive(true);
            btnLevelMax.gameObject.SetActive(true);
            objMax.SetActive(false);
            // The cost shown follows a priority: crystal first, then diamond, then coin. A coin
            // cost of zero or less shows a localized label instead of a number.
            if (heroData.costCrystal > 0)
            {
                gObjCoin.SetActive(false);
                gObjCrystal.SetActive(true);
                gObjDiamond.SetActive(false);
                textLevelUp.text =LanguageManager.instance.GetString("进 阶");
                textCryStal.text = heroData.costCrystal.ToString();
            }
            else if (heroData.costDaimond > 0)
            {
                gObjCoin.SetActive(false);
                gObjCrystal.SetActive(false);
                gObjDiamond.SetActive(true);
                textLevelUp.text =LanguageManager.instance.GetString("升 级");
                textDiamond.text = heroData.costDaimond.ToString();
            }
            else
            {
                gObjCoin.SetActive(true);
                gObjCrystal.SetActive(false);
                gObjDiamond.SetActive(false);
                textLevelUp.text =LanguageManager.instance.GetString("升 级");
                if (heroData.costCoin <= 0)
                {
                    textCoin.text =LanguageManager.instance.GetString("免费");
                }
                else
                {
                    textCoin.text = heroData.costCoin.ToString();
                }
            }
        }
        // A fixed substring is stripped from the name in both its raw form and its localized form.
        textName.text = heroData.name.Replace("奥特曼", string.Empty).Replace(LanguageManager.instance.GetString("奥特曼"), string.Empty);
        Debug.Log("====>PanelOfUpdate.UpdateDisplay===" + textName.text);
        textLevel.text = string.Format(LanguageManager.instance.GetString("等级") + ":{0}", DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level);
        prosperity.UpdataProsperity();
        imgProtrait.sprite = spProtrait[DataManager.Instance.curPlayerI];
        imgKuang.sprite = spKuang[DataManager.Instance.curPlayerI];
        // An open skill panel is refreshed so it matches the new level.
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelSkill) != null)
        {
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelSkill).GetComponent<PanelSkill>().UpdateShow();
        }
        // The label under btnDown/btn_ChaoJiJueXing/text is set to a fixed string on every redraw.
        this.gameObject.transform.FindChild("btnDown/btn_ChaoJiJueXing/text").GetComponent<Text>().text = "一键满级";
    }

    private void LevelUp0(Hero_Data hero_Data, ItemIdEnum itemId)
    {
        // Raises both stageI and level by one and saves before PanelGetNew is initialised. That
        // panel's action redraws this one.
        DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI++;
        DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level++;
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
        DataManager.Instance.SetSaveData();
        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(1, () => { UpdateDisplay(); });
    }
}
