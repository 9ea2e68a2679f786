/*
 * Drives a pet upgrade panel. On enable it picks a pet and spawns that pet's model only when first
 * needed. It fills the cost, name, level and portrait fields from the config row for the pet's
 * current level. The button handlers buy a pet, compose it from fragments, raise it one step or
 * jump it to the level limit; each writes the pet's save entry, saves, and refreshes through
 * UpdateDisplay and SwitchPower. SwitchPower recomputes fighting power and starts ChangingPower,
 * which steps the shown number toward the new value once per frame through UpdatePower. curSlectI
 * is the shared index into the prefab, sprite, point, save and config arrays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class PanelPetUpdate2 : MonoBehaviour
{
    public Button btnLevelUp;
    public Button btnLevelMax;
    public Button btnBuy;
    public Button btnCompuse;
    public Prosperity prosperity;
    public GameObject gObjNotBuy;
    public GameObject gObjNotMax;
    public Text textName;
    public Text textLevel;
    public Image imgPortrait;
    public Sprite[] spPortrait;
    public Image imgSab;
    public Sprite[] spSab;
    public Transform petFa;
    public GameObject[] petPrefab;
    /// <summary>
    /// One entry per prefab, filled lazily by SelectPet; a null entry means that pet's model has
    /// not been spawned yet.
    /// </summary>
    Transform[] petTFs;
    public Transform tfPetBuyCost;
    public Transform tfPetCompuseCost;
    public Transform tfPetUpdateCost;
    public GameObject updateContent;
    public GameObject gObjFight;
    /// <summary>
    /// Item id of the selected pet, set by UpdateDisplay and passed as the last argument to every
    /// Payment.UseItem call in LevelUp.
    /// </summary>
    private ItemIdEnum forItemId;

    void OnEnable()
    {
        // Allocated before ChosePet and SelectPet because both loop over its length; the back
        // action pushed below is popped again in OnDisable.
        petTFs = new Transform[petPrefab.Length];
        curSlectI = ChosePet();
        SelectPet(curSlectI);
        Singleton<UIManager>.mInstance.PanelAction.Add(() =>
        {
            OnClickBack();
        });
        curTempUse = new TempUse();
    }

    /// <summary>
    /// Returns the first pet index, in prefab order, that is either not owned or below level 20; if
    /// every pet is owned at level 20 or more, falls back to DataManager.curPetI. For example, with
    /// pets 0 and 1 owned at level 20 and pet 2 owned at level 5, it returns 2.
    /// </summary>
    int ChosePet()
    {
        for (int i = 0; i < petTFs.Length; i++)
        {
            if (!DataManager.Instance._savePets[i].isHave || DataManager.Instance._savePets[i].petLevel < 20)
            {
                return i;
            }
        }
        return DataManager.Instance.curPetI;
    }

    public Text textRMB;
    public Text textDiamondBuy;
    public Transform rmbBuyTf;
    public Transform diamondBuyTf;
    public GameObject[] points;
    /// <summary>
    /// Index of the pet on show; every array indexed by it needs at least petPrefab.Length entries.
    /// </summary>
    int curSlectI;

    /// <summary>
    /// Steps the selection one place left or right with wrap-around, so going left from index 0
    /// lands on the last prefab, then reselects.
    /// </summary>
    public void ChangePet(bool isLeft)
    {
        if (isLeft)
        {
            curSlectI--;
            if (curSlectI < 0)
            {
                curSlectI = petPrefab.Length - 1;
            }
            // UpdateDisplay, reached through SelectPet, sets every point again afterwards, so this
            // only switches the new point's children early.
            points[curSlectI].transform.GetChild(0).gameObject.SetActive(false);
            points[curSlectI].transform.GetChild(1).gameObject.SetActive(true);

        }
        else
        {
            curSlectI++;
            if (curSlectI >= petPrefab.Length)
            {
                curSlectI = 0;
            }
            points[curSlectI].transform.GetChild(0).gameObject.SetActive(false);
            points[curSlectI].transform.GetChild(1).gameObject.SetActive(true);

        }
        SelectPet(curSlectI);
    }

    /// <summary>
    /// Shows only the chosen pet's model. The first time a pet is selected its model is spawned
    /// from ResourcePool and parented under petFa at the anchor origin with unit scale; models
    /// already spawned are only toggled.
    /// </summary>
    void SelectPet(int slectI)
    {
        for (int i = 0; i < petTFs.Length; i++)
        {
            if (petTFs[i] != null)
            {
                if (i == slectI)
                {
                    petTFs[i].gameObject.SetActive(true);
                }
                else
                {
                    petTFs[i].gameObject.SetActive(false);
                }
            }
            else
            {
                if (i == slectI)
                {
                    petTFs[i] = ResourcePool.Instance.Spawn(petPrefab[i], Vector3.zero, Quaternion.identity);
                    petTFs[i].transform.SetParent(petFa);
                    petTFs[i].GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
                    petTFs[i].transform.localScale = Vector3.one;
                    petTFs[i].gameObject.SetActive(true);
                }
            }
        }
        // Level 20 or above hides both the buy and upgrade groups; below it, an owned pet shows
        // the upgrade group and an unowned one shows the buy group. UpdateDisplay then sets the
        // same two objects again from the config level limit.
        if (DataManager.Instance._savePets[curSlectI].petLevel >= 20)
        {
            gObjNotBuy.SetActive(false);
            gObjNotMax.SetActive(false);
        }
        else
        {
            if (DataManager.Instance._savePets[curSlectI].isHave)
            {
                gObjNotBuy.SetActive(false);
                gObjNotMax.SetActive(true);
            }
            else
            {
                gObjNotBuy.SetActive(true);
                gObjNotMax.SetActive(false);
            }
        }
        UpdateDisplay();
        DataManager.Instance.GetPower();
        // All three power fields start at the current power so that SwitchPower's snapshot starts
        // from it; SwitchPower then recomputes, which for an unowned pet gives the power it would
        // bring.
        powerNum = DataManager.fighterPower[DataManager.Instance.curPlayerI];
        powerNumNow = powerNum;
        powerBefore = powerNum;
        SwitchPower();
        UpdatePower();
    }

    TempUse curTempUse;
    int powerNum;
    int powerNumNow;
    int powerBefore;
    public Image[] imgFightNum;
    public Sprite[] spriteNum;
    /// <summary>
    /// Clamps powerNumNow to 0..999999 so it fits the six digit images, hides all six, then shows
    /// one image per decimal digit, with index 0 as the ones digit. For 12345, Log10 gives about
    /// 4.09, so five images show, and image i gets (12345 / 10^i) % 10: image 0 shows 5 and image 4
    /// shows 1.
    /// </summary>
    void UpdatePower()
    {
        if (powerNumNow > 999999)
        {
            powerNumNow = 999999;
        }
        else if (powerNumNow < 0)
        {
            powerNumNow = 0;
        }
        for (int i = 0; i < 6; i++)
        {
            imgFightNum[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < (int)Mathf.Log10(powerNumNow) + 1; i++)
        {
            imgFightNum[i].gameObject.SetActive(true);
            imgFightNum[i].overrideSprite = spriteNum[(powerNumNow / (int)Mathf.Pow(10, i)) % 10];
        }
    }

    /// <summary>
    /// Unscaled time of the last accepted level-up click; clicks less than 0.7 seconds apart are
    /// ignored whatever Time.timeScale is.
    /// </summary>
    float saveTime = 0;
    /// <summary>
    /// Config row for the selected pet at its current level, refreshed by UpdateDisplay; LevelUp
    /// and PieceCompose read their costs from it.
    /// </summary>
    Pet_Data petData;
    public void OnClickLevelUp()
    {
        if (Time.unscaledTime - saveTime < 0.7f)
        {
            return;
        }

        SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
        saveTime = Time.unscaledTime;
        prosperity.isInLevelUp = true;
        LevelUp(1);
        // Logs the click under the level-up page together with the panel that opened this one.
        Logment.Instance.SetPageLog(false, "宠物升级界面", "升级按钮", UIManager.mInstance.beforePanelName);
    }

    private Coroutine changingPowerCo;
    public GameObject objUpPower;
    public GameObject objDownPower;
    /// <summary>
    /// Performs one upgrade step if the pet is below the levelLimit of its current config row.
    /// Costs are checked in the order coin, diamond, fragment. The first one that falls short opens
    /// PanelTanChu with a type code and the missing amount, plus a callback that retries LevelUp
    /// with i lowered by one. Called with 1, the retry runs with 0, so if the resource is still
    /// short it returns quietly instead of opening another popup.
    /// </summary>
    public void LevelUp(int i)
    {
        if (DataManager.Instance._savePets[curSlectI].petLevel < ConfigData.Instance().petConfigData[curSlectI][DataManager.Instance._savePets[curSlectI].petLevel].levelLimit)
        {
            if (petData.costCoin > Payment.Instance.GetItem(ItemIdEnum.JinBi).Count)
            {
                if (i == 0)
                {
                    return;
                }
                Action action = () =>
                {
                    int x = i;
                    i = x - 1;
                    LevelUp(i);
                };
                UIManager.mInstance.OpenUI(EnumUIType.PanelTanChu);
                // The amount passed is the shortfall, cost minus held: a 500 coin cost with 320
                // coins held asks for 180.
                UIManager.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().InitBuy(2, petData.costCoin - Payment.Instance.GetItem(ItemIdEnum.JinBi).Count, action);
            }
            else if (petData.costDiamond > Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count)
            {
                if (i == 0)
                {
                    return;
                }
                Action action = () =>
                {
                    int x = i;
                    i = x - 1;
                    LevelUp(i);
                };
                UIManager.mInstance.OpenUI(EnumUIType.PanelTanChu);
                UIManager.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().InitBuy(3, petData.costDiamond - Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count, action);
            }
            else if (petData.costFragment > Payment.Instance.GetItem(DataManager.Instance.GetFragmentId(curSlectI)).Count)
            {
                if (i == 0)
                {
                    return;
                }
                UIManager.mInstance.OpenUI(EnumUIType.PanelTanChu);
                PanelTanChu panelTanChu = UIManager.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                // curTempUse tells the popup which fragment item and which pet index the purchase
                // is for.
                curTempUse.itemIdEnum = DataManager.Instance.GetFragmentId(curSlectI);
                curTempUse.curSelect = curSlectI;
                panelTanChu.InitBuy(5, petData.costFragment - Payment.Instance.GetItem(DataManager.Instance.GetFragmentId(curSlectI)).Count, () =>
                {
                    int x = i;
                    i = x - 1;
                    LevelUp(i);
                }, curTempUse);
            }
            else
            {
                // A row with a fragment cost counts as a stage advance. It raises petStageI as
                // well as petLevel and shows PanelGetNew, whose callback refreshes the display and
                // switches power 1.5 seconds later. Rows without a fragment cost only raise
                // petLevel and show a tip.
                if (petData.costFragment > 0)
                {
                    DataManager.PetProperty petProperty = DataManager.Instance._savePets[curSlectI];
                    var stageI = ++petProperty.petStageI;
                    petProperty.petStageI = stageI;
                    DataManager.PetProperty petPropery = DataManager.Instance._savePets[curSlectI];
                    var levelup = ++petPropery.petLevel;
                    petPropery.petLevel = levelup;
                    Payment.Instance.UseItem(ItemIdEnum.JinBi, petData.costCoin, forItemId);
                    Payment.Instance.UseItem(ItemIdEnum.ZuanShi, petData.costDiamond, forItemId);
                    Payment.Instance.UseItem(DataManager.Instance.GetFragmentId(curSlectI), petData.costFragment, forItemId);
                    UIManager.mInstance.OpenUI(EnumUIType.PanelGetNew);
                    UIManager.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(2, () =>
                    {
                        UpdateDisplay();
                        Tool.SetCoroutine(this, () =>
                        {
                            SwitchPower();
                        }, 1.5f);
                    }, 0, curSlectI);
                }
                else
                {
                    Payment.Instance.UseItem(ItemIdEnum.JinBi, petData.costCoin, forItemId);
                    Payment.Instance.UseItem(ItemIdEnum.ZuanShi, petData.costDiamond, forItemId);
                    Payment.Instance.UseItem(DataManager.Instance.GetFragmentId(curSlectI), petData.costFragment, forItemId);

                    DataManager.PetProperty petPropery = DataManager.Instance._savePets[curSlectI];
                    var levelup = ++petPropery.petLevel;
                    petPropery.petLevel = levelup;
                    UIStart.instance.WaitTips(transform, 0);
                    // UpdateDisplay runs after petLevel changes so that petData moves to the next
                    // config row before the next click reads its costs.
                    UpdateDisplay();
                    Tool.SetCoroutine(this, () =>
                    {
                        SwitchPower();
                    }, 1.5f);
                }


            }
            // Runs whenever the level check passes, including when a popup was opened and nothing
            // changed.
            DataManager.Instance.SetSaveData();
        }
    }

    /// <summary>
    /// Moves the old target into powerNumNow and powerBefore, then recomputes powerNum. For an
    /// unowned pet, isHave is set true only for the GetPower call and then cleared, so the figure
    /// shows the power the pet would give. The animation starts only when the value differs, and a
    /// running one is stopped first so that two coroutines never move powerNumNow at once.
    /// </summary>
    public void SwitchPower()
    {
        powerNumNow = powerNum;
        powerBefore = powerNum;
        if (DataManager.Instance._savePets[curSlectI].isHave)
        {
            DataManager.Instance.GetPower();
            powerNum = DataManager.fighterPower[DataManager.Instance.curPlayerI];
        }
        else
        {
            DataManager.Instance._savePets[curSlectI].isHave = true;
            DataManager.Instance.GetPower();
            powerNum = DataManager.fighterPower[DataManager.Instance.curPlayerI];
            DataManager.Instance._savePets[curSlectI].isHave = false;
        }
        // Deactivating before activating makes gObjFight go through OnEnable again even when it
        // was already active.
        if (gObjFight.activeSelf)
        {
            gObjFight.SetActive(false);
        }
        gObjFight.SetActive(true);
        if (powerNum != powerNumNow)
        {
            if (changingPowerCo != null)
            {
                StopCoroutine(changingPowerCo);
            }
            changingPowerCo = StartCoroutine(ChangingPower());
        }
    }

    /// <summary>
    /// Shows the up or down marker, then moves powerNumNow toward powerNum once per frame. The step
    /// spreads the difference over about 0.7 seconds of frames at the first frame's deltaTime: a
    /// rise of 700 at 0.02 seconds per frame gives 0.7 / 0.02 = 35 frames and a step of 20. Steps
    /// of size 2 or less become 3 or -3.
    /// </summary>
    IEnumerator ChangingPower()
    {
        if (powerNum > powerNumNow)
        {
            objUpPower.SetActive(true);
            objDownPower.SetActive(false);
        }
        else if (powerNum < powerNumNow)
        {
            objUpPower.SetActive(false);
            objDownPower.SetActive(true);
        }
        int add = (int)((powerNum - powerNumNow) / (0.7f / Time.deltaTime));
        if (add <= 2 && add >= -2)
        {
            add = (powerNum - powerNumNow) > 0 ? 3 : -3;
        }
        while (powerNumNow != powerNum)
        {
            // The product is negative when the next step would pass powerNum, so the step is cut
            // to the exact remainder and the loop ends on the target. For example, going from 990
            // to 1000 with a step of 20 gives 10 * (1000 - 1010) < 0, so the step becomes 10.
            if ((powerNum - powerNumNow) * (powerNum - (add + powerNumNow)) < 0)
            {
                add = (powerNum - powerNumNow);
            }
            powerNumNow += add;
            UpdatePower();
            yield return null;
        }
    }

    [NonSerialized]
    public static int beforePetI = 0;
    /// <summary>
    /// Sets the pet straight to the levelLimit of its current config row and its stage to the stars
    /// of the row for the new level. It then saves, recomputes power and shows PanelGetNew.
    /// </summary>
    public void OnClickLevelMax()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
        if (DataManager.Instance._savePets[curSlectI].petLevel < ConfigData.Instance().petConfigData[curSlectI][DataManager.Instance._savePets[curSlectI].petLevel].levelLimit)
        {
            UnityEngine.Debug.Log("====>PanelPetUpdate2.OnClickLevelMax==YiJianManJi=");
            SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
            // Stage before the jump, passed to prosperity.MaxPetStar along with a callback that
            // refreshes the display.
            int beforeStageI = DataManager.Instance._savePets[curSlectI].petStageI;
            DataManager.Instance._savePets[curSlectI].petLevel = ConfigData.Instance().petConfigData[curSlectI][DataManager.Instance._savePets[curSlectI].petLevel].levelLimit;
            // Order matters here: this lookup reads the row at the level just written, not at the
            // old level.
            DataManager.Instance._savePets[curSlectI].petStageI = ConfigData.Instance().petConfigData[curSlectI][DataManager.Instance._savePets[curSlectI].petLevel].stars;
            DataManager.Instance.SetSaveData();
            DataManager.Instance.GetPower();
            UIManager.mInstance.OpenUI(EnumUIType.PanelGetNew);
            UIManager.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(2, () =>
            {
                gObjNotBuy.SetActive(false);
                gObjNotMax.SetActive(false);
                beforePetI = curSlectI;
                StartCoroutine(prosperity.MaxPetStar(beforeStageI, () =>
                {
                    UpdateDisplay();
                    Tool.SetCoroutine(this, () =>
                    {
                        if (beforePetI == curSlectI)
                        {
                            SwitchPower();
                        }
                    }, 1.5f);
                }));
            }, 0, curSlectI);
        }

        Logment.Instance.SetPageLog(false, "宠物升级界面", "一键满级", UIManager.mInstance.beforePanelName);
    }

    /// <summary>
    /// Buys the selected pet through its pay config, and a diamond price takes precedence over an
    /// RMB price. A diamond purchase charges, marks the pet owned at level 1, saves and shows
    /// PanelGetNew. The refresh action is appended to buyAction so that it runs after those steps.
    /// </summary>
    public void OnClickBuy()
    {
        Debug.Log("====>PanelPetUpdate2.OnClickBuy==");
        SoundManager.self.SetEffectAC(SoundManager.self.exit);

        Action action = () =>
        {
            UpdateDisplay();
            SwitchPower();
        };
        LPayItem item = Payment.Instance.GetPayConfigItem(DataManager.Instance.GetPetItemId(curSlectI), 1);
        if(item.priceInDiamond > 0)
        {
            int cost = item.priceInDiamond;
            Action buyAction = () =>
            {
                Payment.Instance.UseItem(ItemIdEnum.ZuanShi, cost, DataManager.Instance.GetPetItemId(curSlectI));
                DataManager.Instance._savePets[curSlectI].isHave = true;
                DataManager.Instance._savePets[curSlectI].petLevel = 1;
                DataManager.Instance.SetSaveData();
                UIManager.mInstance.OpenUI(EnumUIType.PanelGetNew);
                UIManager.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(2, null, 1, curSlectI);
            };
            buyAction += action;
            // When diamonds are short, PanelTanChu gets the shortfall and buyAction as its
            // callback; otherwise the purchase runs at once.
            if(cost > Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count)
            {
                UIManager.mInstance.OpenUI(EnumUIType.PanelTanChu);
                UIManager.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().InitBuy(3, cost - Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count, buyAction);
            }
            else
            {
                buyAction();
            }
        }
        else if (item.priceInRMB > 0)
        {
            UIManager.mInstance.OpenUI(EnumUIType.PanelIsBuy);
            // With an RMB price, the refresh action goes to PanelIsBuy instead.
            UIManager.mInstance.GetUIObject(EnumUIType.PanelIsBuy).GetComponent<PanelIsBuy>().SetBuy(2, curSlectI, action, false, PanelType.PanelPetUpdate);
        }
        Logment.Instance.SetPageLog(false, "宠物升级界面", "购买按钮", UIManager.mInstance.beforePanelName);
    }

    public void OnClickPieceCompose()
    {
        PieceCompose(1);
    }

    /// <summary>
    /// Unlocks the pet once at least 20 fragments are held, consuming 20, saving and refreshing.
    /// When fragments are short it opens the fragment popup with the same countdown retry as
    /// LevelUp. The shortfall shown is creatCostFragment from the config row minus the fragments
    /// held.
    /// </summary>
    private void PieceCompose(int i)
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        if (Payment.Instance.GetItem(DataManager.Instance.GetFragmentId(curSlectI)).Count < 20)
        {
            if (i == 0)
            {
                return;
            }
            UIManager.mInstance.OpenUI(EnumUIType.PanelTanChu);
            PanelTanChu panelTanChu = UIManager.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
            curTempUse.itemIdEnum = DataManager.Instance.GetFragmentId(curSlectI);
            curTempUse.curSelect = curSlectI;
            panelTanChu.InitBuy(5, petData.creatCostFragment - Payment.Instance.GetItem(DataManager.Instance.GetFragmentId(curSlectI)).Count, () =>
            {
                int x = i;
                i = x - 1;
                PieceCompose(i);
            }, curTempUse);
        }
        else
        {
            DataManager.Instance._savePets[curSlectI].isHave = true;
            Payment.Instance.UseItem(DataManager.Instance.GetFragmentId(curSlectI), 20, DataManager.Instance.GetPetItemId(curSlectI));
            DataManager.Instance.SetSaveData();
            UpdateDisplay();
            SwitchPower();
        }
    }

    public Text textFragmentNum;
    public Text textNowFragment;
    public GameObject gObjCoin;
    public GameObject gObjFragment;
    public GameObject gObjDiamond;
    public Text textCoin;
    public Text textFragment;
    public Text textDiamond;
    public Text textHaveFragment;
    public Text textLevelUp;
    /// <summary>
    /// Refreshes forItemId and petData for the selected pet, then fills the panel. An owned pet
    /// below its levelLimit shows a single cost, picked in the order fragment, diamond, coin; the
    /// button reads as an advance for fragment rows and as an upgrade otherwise. An unowned pet
    /// shows its RMB or diamond price and the fragments held against creatCostFragment.
    /// </summary>
    public void UpdateDisplay()
    {
        forItemId = DataManager.Instance.GetPetItemId(curSlectI);
        petData = ConfigData.Instance().petConfigData[curSlectI][DataManager.Instance._savePets[curSlectI].petLevel];
        if (DataManager.Instance._savePets[curSlectI].isHave)
        {
            gObjNotBuy.SetActive(false);
            if (DataManager.Instance._savePets[curSlectI].petLevel == ConfigData.Instance().petConfigData[curSlectI][DataManager.Instance._savePets[curSlectI].petLevel].levelLimit)
            {
                gObjNotMax.SetActive(false);
            }
            else
            {
                gObjNotMax.SetActive(true);
                if (petData.costFragment > 0)
                {
                    gObjCoin.SetActive(false);
                    gObjFragment.SetActive(true);
                    gObjDiamond.SetActive(false);
                    textLevelUp.text = LanguageManager.instance.GetString("进 阶");
                    textHaveFragment.text = Payment.Instance.GetItem(DataManager.Instance.GetFragmentId(curSlectI)).Count.ToString();
                    textFragment.text = "/" + petData.costFragment;
                }
                else if (petData.costDiamond > 0)
                {
                    gObjCoin.SetActive(false);
                    gObjFragment.SetActive(false);
                    gObjDiamond.SetActive(true);
                    textLevelUp.text = LanguageManager.instance.GetString("升 级");
                    textDiamond.text = petData.costDiamond.ToString();
                }
                else
                {
                    gObjCoin.SetActive(true);
                    gObjFragment.SetActive(false);
                    gObjDiamond.SetActive(false);
                    textLevelUp.text = LanguageManager.instance.GetString("升 级");
                    textCoin.text = petData.costCoin.ToString();
                }
            }
        }
        else
        {
            gObjNotBuy.SetActive(true);
            gObjNotMax.SetActive(false);
            LPayItem item = Payment.Instance.GetPayConfigItem(DataManager.Instance.GetPetItemId(curSlectI), 1);
            if (item.priceInRMB > 0)
            {
                rmbBuyTf.gameObject.SetActive(true);
                diamondBuyTf.gameObject.SetActive(false);
                textRMB.text = string.Format(LanguageManager.instance.GetString("{0}元"), item.priceInRMB);
            }
            else if(item.priceInDiamond > 0)
            {
                rmbBuyTf.gameObject.SetActive(false);
                diamondBuyTf.gameObject.SetActive(true);
                textDiamondBuy.text = string.Format("{0}", item.priceInDiamond);
            }
            textFragmentNum.text = string.Format("/{0}", petData.creatCostFragment);
            textNowFragment.text = Payment.Instance.GetItem(DataManager.Instance.GetFragmentId(curSlectI)).Count.ToString();
        }
        Debug.Log("====>PanelPetUpdate2.UpdateDisplay===" + petData.name);
        textName.text = string.Format("{0}", petData.name);
        // The label comes from LanguageManager and the level number is appended after a colon.
        textLevel.text = string.Format(LanguageManager.instance.GetString("等级")+":{0}", DataManager.Instance._savePets[curSlectI].petLevel);
        prosperity.UpdataPetProsperity(curSlectI);
        imgPortrait.sprite = spPortrait[curSlectI];
        imgSab.sprite = spSab[curSlectI];
        // Marks the selected page point by showing its second child and hiding its first; every
        // other point gets the reverse.
        for (int i = 0; i < points.Length; i++)
        {
            if(i == curSlectI)
            {
                points[i].transform.GetChild(1).gameObject.SetActive(true);
                points[i].transform.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                points[i].transform.GetChild(0).gameObject.SetActive(true);
                points[i].transform.GetChild(1).gameObject.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Before closing, restores PanelFailure's scale to 1 if that panel exists. Otherwise, if the
    /// game panel exists and its revive view is not showing, it calls panelGame.Dead.
    /// </summary>
    public void OnClickBack()
    {
        if (UIManager.mInstance.GetUIObject(EnumUIType.PanelFailure))
        {
            UIManager.mInstance.GetUIObject(EnumUIType.PanelFailure).transform.localScale = new Vector3(1, 1, 1);
        }
        else if (UIManager.mInstance.GetUIObject(EnumUIType.GamePanel) != null)
        {
            if (!UIManager.mInstance.panelGame.tfRevive.gameObject.activeSelf)
            {
                UIManager.mInstance.panelGame.Dead();
            }
        }
        UIManager.mInstance.CloseUI(EnumUIType.PanelPetUpdate2);
    }

    void OnDisable()
    {
        // Pops the last PanelAction entry to match the back action added in OnEnable; the count
        // check avoids calling RemoveAt on an empty list.
        if (UIManager.mInstance.PanelAction.Count >= 1)
            UIManager.mInstance.PanelAction.RemoveAt(UIManager.mInstance.PanelAction.Count - 1);
    }
}
