/*
 * A Unity panel that shows two skills of one of five characters, lets the player browse between
 * characters and upgrade a skill with star dust and gold, and offers diamond or top-up prompts
 * when either runs short. Start wires the five buttons to OnButtonClick and draws the first view.
 * UpdateShow fills names, icons, levels, damage text and costs from config and save data, and
 * caches each skill's upgrade cost in upConsume, which LevelUp then reads. OnEnable stores the
 * selected character index and pushes an exit action onto the UI manager's PanelAction list.
 * OnDisable pops the last entry, and OnClickExit writes the stored index back before picking which
 * panel to show next.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class PanelSkill : MonoBehaviour {
    public Button btnExit,
    btnLevelUp1,               //技能升级按钮
    btnLevelUp2,               //技能升级按钮
    btnLeft,
    benRight;          //上一个 下一个
    public Text textHeroName,                 //角色名称
    textHeroLevel,               //角色等级
    textHeroDescribe;            //角色描述
    public GameObject[] hero;                       //hero
    public Text[] textSkillName,              //技能名称
    textSkillLevel,              //技能等级
    textDescribe,                //技能描述
    textHurt,                   //伤害描述
    textDust,                   //所需星之尘
    textHaveDust,                //拥有星之尘
    textGold;                   //所需金币
    public Image[] imgSkill;                        //技能图标
    /// <summary>
    /// Cost of raising skill 0 and skill 1 from their current level. UpdateShow refills it on every
    /// redraw, and the purchase callbacks read it only when they run, so they see the values from
    /// the latest redraw.
    /// </summary>
    SkillLevelUp_Data[] upConsume = new SkillLevelUp_Data[2];       //存储技能升级消耗
    public Sprite[] spSkill;  //ability1 ability2相关图片

    public GameObject[] gObjCost;                       //升级和满级  开关按钮
    public GameObject[] gObjTextUpdate;                 //满级  与 升级Text

    public Text textFeature;                            //人物特性
    public string[] stringFeature;                      //人物特性
    public string[] stringSkillDescribe;               //技能描述
    public GameObject objTips;                  //15级
    /// <summary>
    /// OnClickLevelUp ignores presses within 0.7 s of the last accepted one; accepted at 10.0, a
    /// tap at 10.5 is dropped and one at 10.8 passes.
    /// </summary>
    float saveTime;     //缓存时间，防止技能连续点击	
    /// <summary>
    /// Index (0 to 4) of the character on screen; every config and save lookup in this panel uses
    /// it.
    /// </summary>
    int curAoteman;
    /// <summary>
    /// Selection captured in OnEnable and written back on exit, so browsing here does not change
    /// which character is selected.
    /// </summary>
    int saveAotemanI;

    public GameObject[] gObjeBtnEffect; //点击按钮的特效
    public GameObject objLock;  //技能槽的锁
    void Start() {
        EventTriggerListener.Get(btnLevelUp1.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnLevelUp2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnExit.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnLeft.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(benRight.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        // Only Start reads the selection into curAoteman; OnEnable does not reset it or redraw.
        curAoteman = DataManager.Instance.curPlayerI;
        UpdateShow();
    }
    void OnEnable() {
        saveAotemanI = DataManager.Instance.curPlayerI;
        SoundManager.self.SetStopSpeakAC(); //关闭说话的声音
        // OnDisable removes the last list entry, so this relies on panels opened later having
        // removed their own entries first.
        Singleton<UIManager>.mInstance.PanelAction.Add(() => { OnClickExit(); });
    }
    void OnDisable() {
        // The count check keeps RemoveAt from throwing when the list is already empty.
        if (Singleton<UIManager>.mInstance.PanelAction.Count >= 1)
            Singleton<UIManager>.mInstance.PanelAction.RemoveAt(Singleton<UIManager>.mInstance.PanelAction.Count - 1);
    }
    /// <summary>
    /// The clicked object is matched against each button; the two upgrade buttons map to skill
    /// index 0 and 1.
    /// </summary>
    void OnButtonClick(GameObject go, object _args, params object[] _params) {
        if (go == btnExit.gameObject) OnClickExit();
        else if (go == btnLevelUp1.gameObject) OnClickLevelUp(0);
        else if (go == btnLevelUp2.gameObject) OnClickLevelUp(1);
        else if (go == btnLeft.gameObject) OnClickBefore();
        else if (go == benRight.gameObject) OnClickAfter();
    }

    public void OnClickExit() {
        DataManager.Instance.curPlayerI=saveAotemanI;
        SoundManager.self.SetEffectAC(SoundManager.self.exit); //音效
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSkill);

        // Return target in priority order: an open failure panel is rescaled to full size; else,
        // with the game panel open, Dead is called unless the revive object is active; else the
        // selection page reopens the matching list.
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelFailure) != null) { //死亡的时候
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelFailure).transform.localScale = new Vector3(1, 1, 1);
        }else if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.GamePanel)) {
            if (!Singleton<UIManager>.mInstance.panelGame.tfRevive.gameObject.activeSelf)
                Singleton<UIManager>.mInstance.panelGame.Dead();
        }else if (SelectManager.self.nowPage == 1) {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectAoteman);
        }else if(SelectManager.self.nowPage == 2) {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectPet);
        }
    }

    public void OnClickLevelUp(int i) {
        if (Time.unscaledTime - saveTime < 0.7f) {
            return;
        }
        saveTime = Time.unscaledTime;
        LevelUp(i, 1);  
        
        // Logged after every click that passes the time check, even when LevelUp stops early.
        Logment.Instance.SetPageLog(false, "技能界面", "升级按钮", Singleton<UIManager>.mInstance.beforePanelName);
    }

    /// <summary>
    /// Checks run in order: character owned, character level for the second skill, skill below its
    /// cap, then star dust, then gold. A skill already at its cap does nothing.
    /// </summary>
    void LevelUp(int i, int j) {
        Debug.Log("====>PanelSkill.LevelUp==");
        //判断是否购买
        if (!DataManager.Instance._savePlayers[curAoteman].isHave) {
            //打开未购买界面
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelIsBuy);
            // An unowned character opens the purchase prompt for this character and no upgrade
            // happens.
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelIsBuy).GetComponent<PanelIsBuy>().SetBuy(1, curAoteman, null, true, PanelType.PanelSkill);
            return;
        }

        //是否可以升级,当等级到达一定的时候，第二个技能可以升级
        if (i == 1 && DataManager.Instance._savePlayers[curAoteman].level < 3) {
            // The second skill unlocks at character level 3, matching the lock shown in
            // UpdateShow.
            objTips.SetActive(true);
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelAotemanUpdate2);
            return;
        }


        //判断是否能够升级
        if (DataManager.Instance._savePlayers[curAoteman].saveSkills[i].skillLevel < ConfigData.Instance().skillDamageConfigData[DataManager.Instance.GetSkillDamageId(curAoteman, i)][1].levelLimit) {
            // The sound plays before the resource checks, so it also plays when a prompt opens
            // instead.
            SoundManager.self.SetEffectAC(SoundManager.self.upgrade);  //音效
            // Star dust is checked before gold. When it is short, the prompt offers the upgrade
            // for costDiamond diamonds, and only diamonds are deducted on that path.
            if (upConsume[i].costStarDust > Payment.Instance.GetItem(ItemIdEnum.XingZhiChen).Count) {	//星之尘不足
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().InitBuy(1, upConsume[i].costDiamond, () => {
                    if (upConsume[i].costDiamond <= Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count) {
                        Payment.Instance.UseItem(ItemIdEnum.ZuanShi, upConsume[i].costDiamond, ItemIdEnum.XingZhiChen);  //扣掉技能升级消耗的宝石
                        ++DataManager.Instance._savePlayers[curAoteman].saveSkills[i].skillLevel;
                        DataManager.Instance.SetSaveData();
                        UIStart.instance.WaitTips(transform, 0);   //播放提示动画
                        gObjeBtnEffect[i].SetActive(false);
                        gObjeBtnEffect[i].SetActive(true);
                        Tool.SetCoroutine(this, () => {
                            if (gameObject.activeInHierarchy)
                                gObjeBtnEffect[i].SetActive(false);
                        }, 1.0f);
                        UpdateShow();
                    } else {
                        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                        // Opens a second prompt for the missing diamonds; with costDiamond 50 and
                        // 30 owned, it asks for 20.
                        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().InitBuy(3, upConsume[i].costDiamond - Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count, () => {
                            // Diamonds are checked again when this runs; if still short, nothing
                            // happens.
                            if (upConsume[i].costDiamond <= Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count) {
                                Payment.Instance.UseItem(ItemIdEnum.ZuanShi, upConsume[i].costDiamond, ItemIdEnum.XingZhiChen);  //扣掉技能升级消耗的宝石
                                ++DataManager.Instance._savePlayers[curAoteman].saveSkills[i].skillLevel;
                                DataManager.Instance.SetSaveData();
                                UIStart.instance.WaitTips(transform, 0);   //播放提示动画
                                gObjeBtnEffect[i].SetActive(false);
                                gObjeBtnEffect[i].SetActive(true);
                                Tool.SetCoroutine(this, () => {
                                    if (gameObject.activeInHierarchy)
                                        gObjeBtnEffect[i].SetActive(false);
                                }, 1.0f);
                                UpdateShow();
                            }
                        });
                    }
                });
                // Returns so the direct payment below does not run while a prompt is pending.
                return;
            } else if (upConsume[i].costCoin > Payment.Instance.GetItem(ItemIdEnum.JinBi).Count) {
                //金币不足
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                // Short on gold only: the prompt asks for the missing gold; on confirm the full
                // gold and star dust costs are deducted and the level rises.
                Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().InitBuy(2, upConsume[i].costCoin - Payment.Instance.GetItem(ItemIdEnum.JinBi).Count, () => {
                    Payment.Instance.UseItem(ItemIdEnum.JinBi, upConsume[i].costCoin, DataManager.Instance.GetPlayerItemId(curAoteman));   //扣掉技能升级消耗的金币
                    Payment.Instance.UseItem(ItemIdEnum.XingZhiChen, upConsume[i].costStarDust, DataManager.Instance.GetPlayerItemId(curAoteman));   //扣掉技能升级消耗的星星尘
                    ++DataManager.Instance._savePlayers[curAoteman].saveSkills[i].skillLevel;
                    DataManager.Instance.SetSaveData();
                    UIStart.instance.WaitTips(transform, 0);   //播放提示动画
                    gObjeBtnEffect[i].SetActive(false);
                    gObjeBtnEffect[i].SetActive(true);
                    UpdateShow();
                    Tool.SetCoroutine(this, () => {
                        if (gameObject.activeInHierarchy)
                            gObjeBtnEffect[i].SetActive(false);
                    }, 1.0f);
                });
                return;
            }

            //资源充足的情况下
            Payment.Instance.UseItem(ItemIdEnum.JinBi, upConsume[i].costCoin, DataManager.Instance.GetPlayerItemId(curAoteman));   //扣掉技能升级消耗的金币
            // Both costs are deducted before the level rises, using the costs cached at the
            // current level.
            Payment.Instance.UseItem(ItemIdEnum.XingZhiChen, upConsume[i].costStarDust, DataManager.Instance.GetPlayerItemId(curAoteman));   //扣掉技能升级消耗的星星尘

            ++DataManager.Instance._savePlayers[curAoteman].saveSkills[i].skillLevel;             //技能级别增加1
            // Saves right after the increment so the new level persists.
            DataManager.Instance.SetSaveData();

            UIStart.instance.WaitTips(transform, 0);   //播放提示动画
            // Switching the effect off then on restarts it even if an earlier one is still
            // playing.
            gObjeBtnEffect[i].SetActive(false);
            gObjeBtnEffect[i].SetActive(true);
            // Redraw loads costs and text for the new level.
            UpdateShow();   //更新显示

            // Hides the effect after one second, but only if the panel is still active.
            Tool.SetCoroutine(this, () => { if (gameObject.activeInHierarchy) gObjeBtnEffect[i].SetActive(false); }, 1.0f);
        }
    }

    public void OnClickBefore() {
        // Adding 4 steps back one with wrap-around (0 becomes 4) and keeps the operand positive;
        // (x - 1) % 5 would give -1 for 0 in C#.
        curAoteman = (curAoteman + 4) % 5;
        UpdateShow();
    }

    public void OnClickAfter() {
        // Steps forward with wrap-around: 4 becomes 0.
        curAoteman = (curAoteman + 1) % 5;
        UpdateShow();
    }

    public void UpdateShow() {
        // The browsed character becomes the global current one while the panel is open;
        // OnClickExit restores the stored index.
        DataManager.Instance.curPlayerI = curAoteman;    //刷新当前奥特曼
        SkillDamdge[] skillDamdge = new SkillDamdge[2];    //存储技能伤害
        //刷新技能
        for (int i = 0; i < 2; i++) {
            // The damage table is indexed by skill level; row 1 also supplies the levelLimit used
            // as this skill's cap.
            skillDamdge[i] = ConfigData.Instance().skillDamageConfigData[DataManager.Instance.GetSkillDamageId(curAoteman, i)][DataManager.Instance._savePlayers[curAoteman].saveSkills[i].skillLevel];

            // Upgrade cost rows use stride 3 per character, so character 2, skill 1 reads row 7.
            // The entry at the current level is the cost of the next upgrade.
            upConsume[i] = ConfigData.Instance().skillUpConfigData[curAoteman * 3 + i][DataManager.Instance._savePlayers[curAoteman].saveSkills[i].skillLevel];
            // Shown as "/cost" beside the owned count written below.
            textDust[i].text =  string.Format("/{0}",upConsume[i].costStarDust);                       //消耗的星尘
            textGold[i].text = upConsume[i].costCoin.ToString();                   //获取消耗消耗的金币

            textHaveDust[i].text = Payment.Instance.GetItem(ItemIdEnum.XingZhiChen).Count.ToString();              //获取拥有的星之尘数目

            // At the cap the cost group hides and the first of the skill's two text objects shows;
            // skill 0 uses slots 0 and 1, skill 1 uses slots 2 and 3.
            if (DataManager.Instance._savePlayers[curAoteman].saveSkills[i].skillLevel == ConfigData.Instance().skillDamageConfigData[DataManager.Instance.GetSkillDamageId(curAoteman, i)][1].levelLimit) {
                gObjCost[i].SetActive(false);
                gObjTextUpdate[i * 2].SetActive(true);
                gObjTextUpdate[i * 2 + 1].SetActive(false);
                continue;
            } else {
                gObjCost[i].SetActive(true);
                gObjTextUpdate[i * 2].SetActive(false);
                gObjTextUpdate[i * 2 + 1].SetActive(true);
            }
        }

        // The word is removed both in its literal form and in its localized form.
        textHeroName.text = string.Format("{0}", ConfigData.Instance().roleConfigData[curAoteman][DataManager.Instance._savePlayers[curAoteman].level].name.Replace("奥特曼", string.Empty).Replace(LanguageManager.instance.GetString("奥特曼"),string.Empty)); ;             //角色名称
        Debug.Log("====>PanelSkill.UpdateShow==="+textHeroName.text);
        textHeroLevel.text = string.Format(LanguageManager.instance.GetString("等级")+":{0}", DataManager.Instance._savePlayers[curAoteman].level);              //角色等级

        //英雄
        foreach (GameObject go in hero) {
            go.SetActive(false);
        }
        hero[curAoteman].SetActive(true);

        for (int i = 0; i < 2; i++) {
            // The summed ratio and flat damage from this level's damage string.
            Dictionary<string, float> d = AllDamdge(skillDamdge[i].damagePointAmount);
            // Descriptions are stored two per character, so character 3, skill 1 reads entry 7.
            textDescribe[i].text = string.Format("{0}", stringSkillDescribe[curAoteman * 2 + i]);
            // Ratio shown as a truncated percent: ratio 1.5 and damage 20 show as 150% and 20.
            textHurt[i].text = string.Format(LanguageManager.instance.GetString("伤害:攻击力{0}%+{1}点"), (int)(d["ratio"] * 100), (int)d["damage"]);
            textSkillName[i].text = ConfigData.Instance().skillUpConfigData[curAoteman * 3 + i][DataManager.Instance._savePlayers[curAoteman].saveSkills[i].skillLevel].name;
            textSkillLevel[i].text = string.Format(LanguageManager.instance.GetString("等级")+":{0}/{1}", DataManager.Instance._savePlayers[curAoteman].saveSkills[i].skillLevel, ConfigData.Instance().skillDamageConfigData[DataManager.Instance.GetSkillDamageId(curAoteman, i)][1].levelLimit);

            imgSkill[i].sprite = DataManager.Instance.playerSkillSprite[curAoteman].normalSkillSprites[i];
        }
        textFeature.text = string.Format("{0}", stringFeature[curAoteman]);      //角色特性
        // Below level 3 the second skill's level and damage text hide and the lock shows.
        if (DataManager.Instance._savePlayers[curAoteman].level < 3) {
            textSkillLevel[1].gameObject.SetActive(false);
            textHurt[1].gameObject.SetActive(false);
            objLock.SetActive(true);
        } else {
            textSkillLevel[1].gameObject.SetActive(true);
            textHurt[1].gameObject.SetActive(true);
            objLock.SetActive(false);
        }
    }

    /// <summary>
    /// Parses "ratio,damage" pairs joined by ';' and sums each column; "0.5,10;1.0,20" gives ratio
    /// 1.5 and damage 30. Empty segments and segments without a comma are skipped, and fields after
    /// the second are ignored.
    /// </summary>
    Dictionary<string, float> AllDamdge(string damagePointAmount) {
        Dictionary<string, float> vs = new Dictionary<string, float>();
        vs.Add("ratio", 0);  //增加系数
        vs.Add("damage", 0);  //增加伤害
        string[] pozs = damagePointAmount.Split(';');
        foreach (string v in pozs) {
            if (string.IsNullOrEmpty(v))
                continue;
            if (v.Split(',').Length < 2)
                continue;
            // InvariantCulture makes '.' the decimal separator on any device locale; text that is
            // not a number throws FormatException.
            vs["ratio"] += float.Parse(v.Split(',')[0], CultureInfo.InvariantCulture);
            vs["damage"] += float.Parse(v.Split(',')[1], CultureInfo.InvariantCulture);
        }
        return vs;
    }
}
