/*
 * Drives a weapon screen for the current player character, where each character has three weapons
 * and every per-weapon array is read at curPlayerI * 3 + curWeapon. Start picks the first weapon
 * to show, and each button click goes through OnButtonClick to select, buy, level up or max out a
 * weapon. Buy and OnClickMax change the save data in DataManager, spend currency through Payment,
 * and then call UpdateDisplay. UpdateDisplay rebuilds every label, bar and button from that data
 * and the ConfigData table, and it also equips whichever owned weapon is selected. OnEnable and
 * OnDisable push and pop this panel's close action on UIManager's shared PanelAction list.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class PanelWeapon : MonoBehaviour
{
    public Button btnBefore;
    public Button btnAfter;
    public Button btnBuy;
    public Button btnLevelUp;
    public Button btnLevelUpMax;
    public Button btnClose;
    public Button[] btnWeapon;
    public Text textUpdate;
    public Text textName;
    public Text textLevel;
    public Text textDescript;
    public Image imgSabc;
    /// <summary>
    /// Large grade sprites. Weapon 0 picks one by its stage minus one, so stages 1 to 3 use indices
    /// 0 to 2. Weapon 1 always uses index 2, and weapons 2 to 4 use index 3.
    /// </summary>
    public Sprite[] spSabc;
    public Image imgWeaponSabc;
    public Sprite[] spSabcSmall;
    public Text[] property;
    public Text[] propertyAfter;
    public Image[] imgFill;
    public Image[] imgFillAfter;
    public Image[] imgChooseRect;
    public Image[] imgWeaponSelect;
    /// <summary>
    /// Holds three icons per character, read at curPlayerI * 3 + i.
    /// </summary>
    public Sprite[] spWeapon;
    public GameObject[] goWeaponLock;
    public GameObject[] gObjWeapon;
    /// <summary>
    /// Holds two stage lights per character, at curPlayerI * 2 and curPlayerI * 2 + 1. Only weapon
    /// 0 uses them.
    /// </summary>
    public GameObject[] gObjWepLvLight;
    public GameObject[] gObjTick;
    //人物升级消耗
    public CostItemNum[] weaponCost;
    public GameObject gObjBuyDiamond;
    public Text textBuyDiamond;
    public GameObject gObJBuyGold;
    public Text textBuyGold;
    public Text textUpdateGold;
    /// <summary>
    /// Description texts, read at the same per-character index as the weapon models.
    /// </summary>
    public string[] scribe;

    /// <summary>
    /// Index of the selected weapon within the character's three weapons, from 0 to 2.
    /// </summary>
    private int curWeapon = 0;  //保存当前武器的序号
    /// <summary>
    /// Set by OnClickChangeWeapon so that Start keeps a selection made before it ran, instead of
    /// resetting it to the equipped weapon.
    /// </summary>
    private bool hasInitIndex = false;
    /// <summary>
    /// Config row for the selected weapon at its saved stage and level. Buy and UpdateDisplay
    /// reload it before they read costCoin, name or levelLimit.
    /// </summary>
    private Equip_Data currentWeapon;
    /// <summary>
    /// Passed to Payment.UseItem with each spend on the selected weapon.
    /// </summary>
    private ItemIdEnum forItemId; //当前武器的道具类型

    void Start()
    {
        // All fixed buttons share the single OnButtonClick handler, which tells them apart by
        // their GameObject.
        EventTriggerListener.Get(btnBefore.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnAfter.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBuy.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnLevelUp.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnLevelUpMax.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnClose.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        for (int i = 0; i < btnWeapon.Length; i++)
        {
            // The loop index travels as the extra parameter, and OnButtonClick reads it back as
            // the weapon number.
            EventTriggerListener.Get(btnWeapon[i].gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick, i);
        }
        //刷新
        if (!hasInitIndex && (bool)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI].isHave)
        { //当前武器
         //初始化序号
            curWeapon = DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI;
        }
        else if (!hasInitIndex)
        {
            curWeapon = 0;
        }
        // Unless OnClickChangeWeapon already chose a weapon, the selection starts on the
        // character's equipped weapon if it is owned, and on weapon 0 otherwise.
        hasInitIndex = true;
        SelectManager.self.CloseRole();
        // Hides every weapon model. UpdateDisplay below turns back on only the model of the
        // selected weapon.
        for (int i = 0; i < gObjWeapon.Length; i++)
        {
            gObjWeapon[i].SetActive(false);
        }
        UpdateDisplay();
    }

    void OnEnable()
    {
        // Adds this panel's close action to a shared list, so the UIManager can close it from
        // outside, for example on a back action.
        Singleton<UIManager>.mInstance.PanelAction.Add(() =>
        {
            OnClickClose();
        });
    }
    void OnDisable()
    {
        // Removes the last entry on the assumption that this panel's action is still the newest
        // one. The count check avoids RemoveAt(-1) when the list is empty.
        if (Singleton<UIManager>.mInstance.PanelAction.Count >= 1)
        {
            Singleton<UIManager>.mInstance.PanelAction.RemoveAt(Singleton<UIManager>.mInstance.PanelAction.Count - 1);
        }
    }
    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // Only the weapon buttons pass an index. Other buttons get 0, which matters only for the
        // final btnWeapon comparison.
        int index = _params.Length >= 1 ? (int)_params[0] : 0;
        if (go == btnBuy.gameObject)
        {
            OnClickBuy(true);
        }
        else if (go == btnLevelUp.gameObject)
        {
            OnClickBuy(false);
        }
        else if (go == btnLevelUpMax.gameObject)
        {
            OnClickMax();
        }
        else if (go == btnClose.gameObject)
        {
            OnClickClose();
        }
        else if (go == btnBefore.gameObject)
        {
            OnClickBefore();
        }
        else if (go == btnAfter.gameObject)
        {
            OnClickAfter();
        }
        else if (go == btnWeapon[index].gameObject)
        {
            // Reached only when no fixed button matched, so a weapon button never has to be
            // checked against the others.
            OnClickChangeWeapon(index);
        }
    }
    public void OnClickBefore()
    {
        // Adding 2 modulo 3 steps back one place without going negative: 0 becomes 2, 1 becomes 0
        // and 2 becomes 1.
        OnClickChangeWeapon((curWeapon + 2) % 3);
    }
    public void OnClickAfter()
    {
        // Steps forward and wraps, so 2 becomes 0.
        OnClickChangeWeapon((curWeapon + 1) % 3);
    }

    public void OnClickChangeWeapon(int i)
    {
        // The old model must be hidden before curWeapon changes, because UpdateDisplay only
        // activates the new one and never hides the others.
        gObjWeapon[DataManager.Instance.curPlayerI * 3 + curWeapon].SetActive(false);
        curWeapon = i;
        hasInitIndex = true;
        UpdateDisplay();
    }

    //购买
    public void OnClickBuy(bool isBuy)
    {
        Debug.Log("====>PanelWeapon.OnClickBuy==");
        string buttponName = isBuy ? "购买按钮":"升级按钮";
        Logment.Instance.SetPageLog(false, "武器界面", buttponName, Singleton<UIManager>.mInstance.beforePanelName);
        // If the character itself is not owned, the character purchase panel opens instead and no
        // weapon is bought or upgraded.
        if ( DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave == false)
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelIsBuy);
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelIsBuy).GetComponent<PanelIsBuy>().SetBuy(1, DataManager.Instance.curPlayerI, null, true, PanelType.PanelWeapon);
            return;
        }
        // Starts with one retry allowed. If currency is short, a popup can call Buy again once
        // with i set to 0.
        Buy(1);
    }

    //i 记录购买后次数
    void Buy(int i)
    {
        // Retry callback handed to the top-up popup. It lowers i and reruns Buy, so a second
        // shortfall with i at 0 returns quietly instead of opening another popup.
        Action old = () =>
        {
            i--;
            Buy(i);
        };
        // Same per-character index layout as in UpdateDisplay, so the row loaded here matches what
        // is on screen.
        int nextIndex = DataManager.Instance.curPlayerI * 3 + curWeapon; //武器  
        forItemId = DataManager.Instance.GetWeaponItemId(DataManager.Instance.curPlayerI, curWeapon);
        int nextStage = DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponStageI;  //升级  进阶   1 2 3
        int nextLevel = DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponLevel;  //关联等级
        currentWeapon = ConfigData.Instance().equipConfigData[nextIndex][nextStage][nextLevel]; //调用ConfigData内关于武器属性的数据管理
        //锁定
        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].isHave)
        {
            // An owned weapon can be improved while weapon 0 is below stage 3, or while its level
            // is below levelLimit. That limit is read from the equipped weapon's row, and for an
            // owned selection this is the selected weapon, because UpdateDisplay equips it.
            if ((curWeapon == 0 && DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponStageI < 3) || DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponLevel < ConfigData.Instance().equipConfigData[DataManager.Instance.curPlayerI * 3 + DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI].weaponStageI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI].weaponLevel].levelLimit)
            {
                // The cost comes from the row for the current level, so each step pays the price
                // of the level being left.
                if (currentWeapon.costCoin > Payment.Instance.GetItem(ItemIdEnum.JinBi).Count)
                {
                    if (i == 0)
                        return;
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                    // The popup gets the shortfall as an amount. For example, a cost of 500 with
                    // 320 gold held passes 180.
                    Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().InitBuy(2, currentWeapon.costCoin - Payment.Instance.GetItem(ItemIdEnum.JinBi).Count, old);
                }
                else
                {
                    // At level 10, weapon 0 advances to its next stage instead of gaining a level.
                    if (curWeapon == 0 && DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponStageI < 3 && DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponLevel == 10)
                    {//当前为进阶
                        DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponStageI = DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponStageI + 1;
                        DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponStageI = DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponStageI; //首领武器进阶
                        // Level restarts at 1 in the new stage, so the next lookups use that
                        // stage's table.
                        DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponLevel = 1;
                        Payment.Instance.UseItem(ItemIdEnum.JinBi, currentWeapon.costCoin, forItemId);

                        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
                        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(3, null, 0, curWeapon);
                        UpdateDisplay();
                    }
                    else
                    {//正常按钮 只限次数
                        // A normal step spends gold and then adds one level. A maxed weapon never
                        // reaches this, because of the condition above.
                        Payment.Instance.UseItem(ItemIdEnum.JinBi, currentWeapon.costCoin, forItemId);
                        DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponLevel = DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponLevel + 1;//首领武器当前等级，未进阶
                        UIStart.instance.WaitTips(transform, 0);
                        UpdateDisplay();
                    }
                }
            }
        }
        else
        {
            // The two buyable weapons of each character sit in pairs at curPlayerI * 2 + curWeapon
            // - 1. For example, character 1 with weapon 2 uses entry 3.
            CostItemNum temp = weaponCost[DataManager.Instance.curPlayerI * 2 + curWeapon - 1];
            if (temp.itemType == ItemIdEnum.JinBi && temp.num > Payment.Instance.GetItem(ItemIdEnum.JinBi).Count)
            {
                if (i == 0)
                    return;
                // Gold shortfall uses popup type 2, as in the upgrade path.
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().InitBuy(2, temp.num - Payment.Instance.GetItem(ItemIdEnum.JinBi).Count, old);
            }
            else if (temp.itemType == ItemIdEnum.ZuanShi && temp.num > Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count)
            {
                if (i == 0)
                    return;
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                // Diamond shortfall uses popup type 3, with the missing diamond count.
                Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().InitBuy(3, temp.num - Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count, old);
            }
            else//购买武器
            {
                // Ownership is granted before the spend and saved at once. UpdateDisplay then
                // shows the level-up buttons in place of the buy button.
                DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].isHave = true;
                Payment.Instance.UseItem(temp.itemType, temp.num, forItemId);
                DataManager.Instance.SetSaveData();

                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
                Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(3, null, 1, curWeapon);
                UpdateDisplay();
            }
        }
        // Saves again after every path that does not return early, including the popup paths,
        // which changed nothing.
        DataManager.Instance.SetSaveData();
    }
    //秒满
    public void OnClickMax()
    {
        Debug.Log("====>PanelWeapon.OnClickMax==");
        Logment.Instance.SetPageLog(false, "武器界面", "一键满级", Singleton<UIManager>.mInstance.beforePanelName);
        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave == false)
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelIsBuy);
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelIsBuy).GetComponent<PanelIsBuy>().SetBuy(1, DataManager.Instance.curPlayerI, null, true, PanelType.PanelWeapon);
            return;
        }
        try
        {
            // Asks an Android Java helper whether this action is allowed. A result of 0 shows a
            // toast with a count read from PlayerPrefs and stops. Any exception, such as running
            // off Android, is swallowed and the max-out goes ahead.
            if(new AndroidJavaClass("com.kdivs.KdTool").CallStatic<int>("getBlack") == 0){
                new AndroidJavaClass("com.kdivs.KdTool").CallStatic("toast","观看视频广告次数不足5次,当前已观看" + PlayerPrefs.GetInt("zjzvideotimes", 0) +"次,暂不可领取");
                return;
            }
        }
        catch
        {
        }

        // Same upgrade condition as in Buy. An already maxed weapon does nothing.
        if ((curWeapon == 0 && DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponStageI < 3) || DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponLevel < ConfigData.Instance().equipConfigData[DataManager.Instance.curPlayerI * 3 + DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI].weaponStageI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI].weaponLevel].levelLimit)
        {
            Debug.Log("====>PanelWeapon.OnClickMax=YiJianManJi==");
            if (curWeapon == 0 && DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponStageI != 3)
            {
                // The stage is set first, because when the selected weapon is the equipped one,
                // the limit lookup below reads this new stage.
                DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponStageI = 3;//不是进阶阶段就进阶到3，直接满级
            }
            // Jumps straight to levelLimit without any currency check or spend.
            DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponLevel = ConfigData.Instance().equipConfigData[DataManager.Instance.curPlayerI * 3 + DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI].weaponStageI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI].weaponLevel].levelLimit;
            DataManager.Instance.SetSaveData();
            UpdateDisplay();

            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(3, null, 0, curWeapon);
        }
    }



    //关闭
    public void OnClickClose()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        // Saves and recalculates power before closing, so the screens opened next see the new
        // weapon state.
        DataManager.Instance.SetSaveData();
        DataManager.Instance.GetPower();
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelWeapon);
        // Decides where to go after closing. With no failure panel, either the in-game flow goes
        // on or the selection screen recorded in curUIType opens again.
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelFailure) == null)
        {
            if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.GamePanel))
            {
                // In a game, Dead runs only when the revive prompt is not showing, which leaves
                // the revive choice alone.
                if (!Singleton<UIManager>.mInstance.panelGame.tfRevive.gameObject.activeSelf)
                {
                    Singleton<UIManager>.mInstance.panelGame.Dead();
                }
            }
            else
            {
                if (Singleton<Version>.mInstance.curUIType == EnumUIType.PanelSelectAoteman)
                {
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectAoteman);
                }
                if (Singleton<Version>.mInstance.curUIType == EnumUIType.PanelSelectPet)
                {
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectPet);
                }
            }
        }
        else
        {
            // With a failure panel present, the selection camera is turned off and that panel's
            // scale is set back to 1.
            SelectManager.self.cameraTf.gameObject.SetActive(false);
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelFailure).transform.localScale = new Vector3(1, 1, 1);
        }


    }

    //更新界面显示
    public void UpdateDisplay()
    {
        // Index 0 holds life and index 1 holds attack, for the current level, the next level and
        // the level cap.
        int[] current = new int[2];
        int[] after = new int[2];
        int[] max = new int[2];

        int nextIndex = DataManager.Instance.curPlayerI * 3 + curWeapon; //武器  
        forItemId = DataManager.Instance.GetWeaponItemId(DataManager.Instance.curPlayerI, curWeapon);
        int nextStage = DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponStageI;  //升级  进阶   1 2 3 
        int nextLevel = DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponLevel;  //关联等级
        // Indexed by weapon, then stage, then level, so stage and level must both be valid for
        // this weapon's table.
        currentWeapon = ConfigData.Instance().equipConfigData[nextIndex][nextStage][nextLevel];//当前武器的属性数值

        //购买按钮显示
        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].isHave)
        { //是否购买
            btnBuy.gameObject.SetActive(false);
            btnLevelUp.gameObject.SetActive(true);
            btnLevelUpMax.gameObject.SetActive(true);
        }
        else
        {
            btnBuy.gameObject.SetActive(true);
            btnLevelUp.gameObject.SetActive(false);
            btnLevelUpMax.gameObject.SetActive(false);
        }
        //升级按钮
        if ((curWeapon != 0 || DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponStageI == 3)  //首领武器
           && DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponLevel ==
           ConfigData.Instance().equipConfigData[DataManager.Instance.curPlayerI * 3 + DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI].weaponStageI]
                                              [DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI].weaponLevel].levelLimit)
        {
            // A maxed weapon hides every action button, even though the block above may have just
            // shown them.
            btnBuy.gameObject.SetActive(false);
            btnLevelUp.gameObject.SetActive(false);
            btnLevelUpMax.gameObject.SetActive(false);
        }

        Debug.Log("====>PanelWeapon.UpdateDisplay====" + currentWeapon.name);
        textName.text = string.Format("{0}", currentWeapon.name);
        textLevel.text = string.Format(LanguageManager.instance.GetString("等级") + ":{0}", currentWeapon.level);
        current[0] = ConfigData.Instance().equipConfigData[nextIndex][nextStage][nextLevel].lifeAdd;
        current[1] = ConfigData.Instance().equipConfigData[nextIndex][nextStage][nextLevel].atkAdd;
        property[0].text = current[0].ToString();
        property[1].text = current[1].ToString();
        // At the cap, the next value equals the current one, so the gains below are 0 and their
        // labels stay empty.
        if (nextLevel == currentWeapon.levelLimit)
        {
            after[0] = ConfigData.Instance().equipConfigData[nextIndex][nextStage][nextLevel].lifeAdd;
            after[1] = ConfigData.Instance().equipConfigData[nextIndex][nextStage][nextLevel].atkAdd;
        }
        else
        {
            after[0] = ConfigData.Instance().equipConfigData[nextIndex][nextStage][nextLevel + 1].lifeAdd;
            after[1] = ConfigData.Instance().equipConfigData[nextIndex][nextStage][nextLevel + 1].atkAdd;
        }
        // Shows only a positive gain, for example "+15" when life goes from 120 to 135, and shows
        // nothing for no change.
        if (after[0] - current[0] == 0)
        {
            propertyAfter[0].text = string.Empty;
        }
        else
        {
            propertyAfter[0].text = string.Format("+{0}", after[0] - current[0]);
        }
        if (after[1] - current[1] == 0)
        {
            propertyAfter[1].text = string.Empty;
        }
        else
        {
            propertyAfter[1].text = string.Format("+{0}", after[1] - current[1]);
        }

        max[0] = ConfigData.Instance().equipConfigData[nextIndex][nextStage][currentWeapon.levelLimit].lifeAdd;
        max[1] = ConfigData.Instance().equipConfigData[nextIndex][nextStage][currentWeapon.levelLimit].atkAdd;
        // Bars are fractions of the stat at levelLimit. For example, life 50 against a max of 200
        // fills to 0.25.
        imgFill[0].fillAmount = current[0] * 1.0f / max[0];
        imgFill[1].fillAmount = current[1] * 1.0f / max[1];
        imgFillAfter[0].fillAmount = after[0] * 1.0f / max[0];
        imgFillAfter[1].fillAmount = after[1] * 1.0f / max[1];



        // Always loops over three slots, matching the three weapons per character.
        for (int i = 0; i < 3; i++)
        {
            imgWeaponSelect[i].sprite = spWeapon[DataManager.Instance.curPlayerI * 3 + i];
            imgChooseRect[i].gameObject.SetActive(i == curWeapon);
        }
        // Shows the selected model. OnClickChangeWeapon hid the previous one before this point.
        gObjWeapon[DataManager.Instance.curPlayerI * 3 + curWeapon].SetActive(true);
        //两个sabc的显示，
        switch (curWeapon)
        {
            case 0:
                // The label reads as advance at level 10 and as level up otherwise, matching the
                // branch Buy takes.
                if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponLevel == 10)
                {
                    textUpdate.text = LanguageManager.instance.GetString("进 阶");
                }
                else
                {
                    textUpdate.text = LanguageManager.instance.GetString("升 级");
                }
                switch (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponStageI)
                {
                    case 3:
                        gObjWepLvLight[DataManager.Instance.curPlayerI * 2].SetActive(true);
                        gObjWepLvLight[DataManager.Instance.curPlayerI * 2 + 1].SetActive(true);
                        break;
                    case 2:
                        gObjWepLvLight[DataManager.Instance.curPlayerI * 2].SetActive(true);
                        gObjWepLvLight[DataManager.Instance.curPlayerI * 2 + 1].SetActive(false);
                        break;
                    default:
                        gObjWepLvLight[DataManager.Instance.curPlayerI * 2].SetActive(false);
                        gObjWepLvLight[DataManager.Instance.curPlayerI * 2 + 1].SetActive(false);
                        break;
                }
                // An unowned weapon 0 lights both stage lights, whatever stage it has saved.
                if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].isHave == false)
                {
                    gObjWepLvLight[DataManager.Instance.curPlayerI * 2].SetActive(true);
                    gObjWepLvLight[DataManager.Instance.curPlayerI * 2 + 1].SetActive(true);
                }
                // Stage minus one picks the sprite, so stages 1 to 3 map to 0 to 2.
                imgSabc.sprite = spSabc[DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponStageI - 1];
                imgWeaponSabc.sprite = spSabcSmall[DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponStageI - 1];
                break;
            case 1:
                textUpdate.text = LanguageManager.instance.GetString("升 级");
                imgSabc.sprite = spSabc[2];//A
                break;
            case 2:
            case 3:
            case 4:
                textUpdate.text = LanguageManager.instance.GetString("升 级");
                imgSabc.sprite = spSabc[3];//B
                break;
        }
        // Description index uses the same curPlayerI * 3 + curWeapon layout as the models.
        textDescript.text = scribe[DataManager.Instance.curPlayerI * 3 + curWeapon];

        //显示是否在装备中

        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].isHave)   //查看是否装配
        {
            // Viewing an owned weapon equips it and saves, so Start and the levelLimit lookups
            // then see it as weaponI.
            DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI = curWeapon;
            DataManager.Instance.SetSaveData();
        }
        // Only the equipped weapon gets a tick, and only when it is owned.
        for (int i = 0; i < 3; i++)
        {
            if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[i].isHave == true && i == DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI)
            {
                gObjTick[i].SetActive(true);
            }
            else
            {
                gObjTick[i].SetActive(false);
            }
        }

        //1初始
        if (curWeapon > 0)
        {
            // Weapon 0 has no buy-cost entry, so the price labels are updated only for weapons 1
            // and 2. The gold or diamond group is shown to match the currency type.
            CostItemNum temp = weaponCost[DataManager.Instance.curPlayerI * 2 + curWeapon - 1];
            if (temp.itemType == ItemIdEnum.JinBi)
            {
                gObjBuyDiamond.SetActive(false);
                gObJBuyGold.SetActive(true);
                textBuyGold.text = temp.num.ToString();
            }
            else
            {
                gObjBuyDiamond.SetActive(true);
                gObJBuyGold.SetActive(false);
                textBuyDiamond.text = temp.num.ToString();
            }
        }
        //2cost
        textUpdateGold.text = currentWeapon.costCoin.ToString();

        //按钮长短修改
        Debug.Log("====>PanelWeapon.UpdateDisplay111===" + gObjBuyDiamond.gameObject.transform.FindChild("text").GetComponent<Text>().text);
        Debug.Log("====>PanelWeapon.UpdateDisplay222===" + gObjBuyDiamond.gameObject.transform.position);
        Debug.Log("====>PanelWeapon.UpdateDisplay333===" + gObJBuyGold.gameObject.transform.FindChild("text").GetComponent<Text>().text);
        Debug.Log("====>PanelWeapon.UpdateDisplay444===" + gObJBuyGold.gameObject.transform.position);

        // Pins both price groups to world x = 15 and keeps their current y.
        gObjBuyDiamond.gameObject.transform.position = new Vector3(15, gObjBuyDiamond.gameObject.transform.position.y, 0);
        gObJBuyGold.gameObject.transform.position = new Vector3(15, gObJBuyGold.gameObject.transform.position.y, 0);

        Debug.Log("====>PanelWeapon.UpdateDisplay555===" + btnBuy.gameObject.transform.parent.FindChild("btn_ChaoJiJueXing/zi (1)").GetComponent<Text>().text);
        Debug.Log("====>PanelWeapon.UpdateDisplay666===" + btnBuy.gameObject.transform.parent.FindChild("btn_ChaoJiJueXing/zi").GetComponent<Text>().text);
        // Relabels a child button of btnBuy's parent, found by path, with a fixed text. The second
        // label is then cleared and filled with a PlayerPrefs count over 5.
        btnBuy.gameObject.transform.parent.FindChild("btn_ChaoJiJueXing/zi").GetComponent<Text>().text = "一键满级";
        btnBuy.gameObject.transform.parent.FindChild("btn_ChaoJiJueXing/zi (1)").GetComponent<Text>().text = "";
        btnBuy.gameObject.transform.parent.FindChild("btn_ChaoJiJueXing/zi (1)").GetComponent<Text>().text = PlayerPrefs.GetInt("zjzvideotiems", 0) + "/5 领取";
    }
}
