/*
 * Drives the upgrade panel for the pet at DataManager.Instance.curPetI, reading its save record
 * and the config row for its current level. UpdateDisplay picks between the buy group (priced from
 * Payment) and the upgrade group (showing one cost kind), then fills in the name, level and
 * portrait. Level-up clicks are throttled and forwarded to panelSelectPet. The max-level path
 * writes the limit into the save and shows PanelGetNew, then runs the star animation and the power
 * change. Fighting power is shown as up to six digit images. SwitchPower sets a new target, and
 * the ChangingPower coroutine steps the displayed value toward it a frame at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 面板宠物升级 UI
/// </summary>
public class PanelPetUpdate : MonoBehaviour
{
    public PanelSelectPet panelSelectPet;
    public Prosperity prosperity;
    private int petNum;
    public GameObject gObjNotBuy;//未购买
    public GameObject gObjNotMax;//未达最高等级
    public Text textName;//宠物名字
    public Text textLevel;//宠物等级
    public Image imgPortrait;//宠物头像
    public Sprite[] spPortrait;
    public Image imgSab;
    public Sprite[] spSab;//宠物头像
    public GameObject updateContent;//全部内容
    public GameObject gObjFight;//战斗力
    private ItemIdEnum forItemId;

    public Text textRMB;
    public Text textDiamondBuy;
    public Transform rmbBuyTf;
    public Transform diamondBuyTf;
    public Transform ygObj;
    public Transform ksObj;
    public Text ksRMBText;

    private float autoTime;
    public float autoMaxTime;
    /// <summary>
    /// Unscaled time of the last accepted level-up click. It is unaffected by Time.timeScale, so
    /// the 0.7 s throttle still holds when time is slowed or paused.
    /// </summary>
    private float saveTime;
    [System.NonSerialized]
    public static int beforePetI;

    void OnEnable()
    {
        // A pet at level 20 starts with both the buy and upgrade groups hidden.
        if ((int)DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel == 20)
        {
            gObjNotBuy.SetActive(false);
            gObjNotMax.SetActive(false);
        }
        StartCoroutine(DisplayProsperity());
        DataManager.Instance.GetPower();
        // Start, current and previous power are all set equal, so UpdatePower draws the current
        // value with no animation.
        powerNum = DataManager.fighterPower[DataManager.Instance.curPlayerI];
        powerNumNow = powerNum;
        powerBefore = powerNum;
        gObjFight.SetActive(true);
        Tool.SetCoroutine(this, delegate
        {
            gObjFight.SetActive(false);
        }, 1.7f, false);
        UpdatePower();
    }

    IEnumerator DisplayProsperity()
    {
        // Content stays hidden for 0.7 s, then UpdateDisplay rebuilds it.
        updateContent.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        updateContent.SetActive(true);
        UpdateDisplay();
    }

    // Use this for initialization
    //准备按钮
    void Start()
    {
        DataManager.Instance.GetPower();
        petNum = DataManager.Instance._savePets.Length;
        if (DataManager.Instance._savePets[DataManager.Instance.curPetI].isHave)
        {
            gObjNotBuy.SetActive(false);
            gObjNotMax.SetActive(true);
        }
        else
        {
            gObjNotBuy.SetActive(true);
            gObjNotMax.SetActive(false);
        }
        // levelLimit comes from the config row of the pet's current level. Reaching it means the
        // pet is maxed, so neither group shows.
        if (DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel == ConfigData.Instance().petConfigData[DataManager.Instance.curPetI][DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel].levelLimit)
        {
            gObjNotBuy.SetActive(false);
            gObjNotMax.SetActive(false);
        }
    }

    public void OnClickLevelUp()
    {
        // Clicks arriving within 0.7 s of the last accepted one are dropped.
        if (Time.unscaledTime - saveTime < 0.7f)
        {
            return;
        }
        SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
        saveTime = Time.unscaledTime;
        prosperity.isInLevelUp = true;
        LevelUp(1);
    }

    public void LevelUp(int i)
    {
        panelSelectPet.PetLevelUp(i);
    }

    public void OnClickLevelMax()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
        if (DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel < ConfigData.Instance().petConfigData[DataManager.Instance.curPetI][DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel].levelLimit)
        {
            Debug.Log("====>PanelPetUpdate.OnClickLevelMax===");
            SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
            // The old stage is kept so MaxPetStar can animate from it.
            int beforeStageI = DataManager.Instance._savePets[DataManager.Instance.curPetI].petStageI;
            // Level is written first, so the next line reads stars from the row of the new, maxed
            // level rather than the old one.
            DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel = ConfigData.Instance().petConfigData[DataManager.Instance.curPetI][DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel].levelLimit;
            DataManager.Instance._savePets[DataManager.Instance.curPetI].petStageI = ConfigData.Instance().petConfigData[DataManager.Instance.curPetI][DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel].stars;
            DataManager.Instance.SetSaveData();
            DataManager.Instance.GetPower();
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
            // The callback handed to PanelGetNew.Init hides both groups and records the pet. It
            // then plays the star animation and refreshes the display, and switches power 1.5 s
            // later only if the selection is unchanged.
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(2, delegate
            {
                gObjNotBuy.SetActive(false);
                gObjNotMax.SetActive(false);
                beforePetI = DataManager.Instance.curPetI;
                StartCoroutine(prosperity.MaxPetStar(beforeStageI, delegate
                {
                    UpdateDisplay();
                    Tool.SetCoroutine(this, delegate
                    {
                        if (beforePetI == DataManager.Instance.curPetI)
                        {
                            SwitchPower();
                        }
                    }, 1.5f, false);
                }));
            });
        }
    }

    public void OnclickDraw()
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelDraw);
    }

    public void OnclickVip()
    {

    }

    private Pet_Data petData;

    public void UpdateDisplay()
    {
        forItemId = DataManager.Instance.GetPetItemId(DataManager.Instance.curPetI);
        // Cached config row for the current pet and level. Besides the cost branches, it supplies
        // the name shown at the end.
        petData = ConfigData.Instance().petConfigData[DataManager.Instance.curPetI][DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel];
        if (DataManager.Instance._savePets[DataManager.Instance.curPetI].isHave)
        {
            gObjNotBuy.SetActive(false);
            if (DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel == ConfigData.Instance().petConfigData[DataManager.Instance.curPetI][DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel].levelLimit)
            {
                gObjNotMax.SetActive(false);
            }
            else
            {
                gObjNotMax.SetActive(true);
                // Cost kind has priority fragment, then diamond, then coin. Fragments show as
                // owned count over cost, e.g. "3" and "/10".
                if (petData.costFragment > 0)
                {
                    gObjCoin.SetActive(false);
                    gObjFragment.SetActive(true);
                    gObjDiamond.SetActive(false);
                    textLevelUp.text = LanguageManager.instance.GetString("进 阶");
                    textHaveFragment.text = Payment.Instance.GetItem(DataManager.Instance.GetFragmentId(DataManager.Instance.curPetI)).Count.ToString();
                    textFragment.text = "/" + petData.costFragment;
                }
                else
                {
                    gObjFragment.SetActive(false);
                    textLevelUp.text = LanguageManager.instance.GetString("升 级");
                    if (petData.costDiamond > 0)
                    {
                        gObjCoin.SetActive(false);
                        gObjDiamond.SetActive(true);
                        textDiamond.text = petData.costDiamond.ToString();
                    }
                    else
                    {
                        gObjCoin.SetActive(true);
                        gObjDiamond.SetActive(false);
                        textCoin.text = petData.costCoin.ToString();
                    }
                }
            }
        }
        else
        {
            //IAP开关
            gObjNotBuy.SetActive(true);
            //购买按钮组显示与否
            gObjNotMax.SetActive(false);
            LPayItem _t = Payment.Instance.GetPayConfigItem(DataManager.Instance.GetPetItemId(DataManager.Instance.curPetI),1, DealPayReason.Buy,false);
            // A real-money price wins over a diamond price. For real money, ShowBtUI chooses
            // between ygObj and ksObj, and both price texts are filled so either can show. If
            // neither price is set, an error is logged.
            if (_t.priceInRMB > 0f)
            {
                ygObj.gameObject.SetActive(!DataManager.Instance.ShowBtUI);
                ksObj.gameObject.SetActive(DataManager.Instance.ShowBtUI);
                rmbBuyTf.gameObject.SetActive(true);
                diamondBuyTf.gameObject.SetActive(false);
                textRMB.text = string.Format( LanguageManager.instance.GetString("{0}元"),_t.priceInRMB);
                ksRMBText.text = string.Format(LanguageManager.instance.GetString("{0}元"), _t.priceInRMB);
            }
            else if (_t.priceInDiamond > 0)
            {
                ygObj.gameObject.SetActive(true);
                ksObj.gameObject.SetActive(false);
                rmbBuyTf.gameObject.SetActive(false);
                diamondBuyTf.gameObject.SetActive(true);
                textDiamondBuy.text = string.Format("{0}", _t.priceInDiamond);
            }
            else
            {
                Debug.LogError("需要添加免费或者金币购买宠物相关按钮的价格显示");
            }
        }
        Debug.Log("====>PanelPetUpdate.UpdateDisplay===="+petData.name);
        textName.text = string.Format("{0}", petData.name);
        textLevel.text = string.Format(LanguageManager.instance.GetString("等级") + ":{0}", DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel);
        prosperity.UpdataPetProsperity(DataManager.Instance.curPetI);
        imgPortrait.sprite = spPortrait[DataManager.Instance.curPetI];
        // Pets 0 and 1 use spSab[1], and every other pet uses spSab[2].
        if (DataManager.Instance.curPetI == 0 || DataManager.Instance.curPetI == 1)
        {
            imgSab.sprite = spSab[1];
        }
        else
        {
            imgSab.sprite = spSab[2];
        }
    }

    private int powerNum;
    private int powerNumNow;
    private int powerBefore;
    /// <summary>
    /// At least six digit images are needed. Index 0 is the ones digit.
    /// </summary>
    public Image[] imgFightNum;

    public GameObject gObjCoin;
    public GameObject gObjFragment;
    public GameObject gObjDiamond;
    public Text textCoin;
    public Text textFragment;
    public Text textDiamond;
    public Text textHaveFragment;
    public Text textLevelUp;
    public void SwitchPower()
    {
        // The previous target becomes both start and current value, so a new animation begins from
        // the last target.
        powerNumNow = powerNum;
        powerBefore = powerNum;
        if (DataManager.Instance._savePets[DataManager.Instance.curPetI].isHave)
        {
            DataManager.Instance.GetPower();
            powerNum = DataManager.fighterPower[DataManager.Instance.curPlayerI];
        }
        else
        {
            // For an unowned pet, ownership is set only while power is computed and then restored.
            // The counter therefore previews the power the pet would give.
            DataManager.Instance._savePets[DataManager.Instance.curPetI].isHave = true;
            DataManager.Instance.GetPower();
            powerNum = DataManager.fighterPower[DataManager.Instance.curPlayerI];
            DataManager.Instance._savePets[DataManager.Instance.curPetI].isHave = false;
        }
        if (powerNum != powerNumNow)
        {
            if (changingPowerCo != null)
            {
                StopCoroutine(changingPowerCo);
            }
            // Any running count is stopped first, so only one coroutine moves powerNumNow.
            changingPowerCo = StartCoroutine(ChangingPower());
        }
    }

    private Coroutine changingPowerCo;
    public GameObject objUpPower;
    public GameObject objDownPower;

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
        gObjFight.SetActive(true);
        Tool.SetCoroutine(this, delegate
        {
            gObjFight.SetActive(false);
        }, 1.7f, false);
        // The step spreads the change over about 0.7 s of frames at the current frame time. For
        // example, a difference of 700 at deltaTime 0.02 gives 35 frames and a step of 20.
        int add = (int)((powerNum - powerNumNow) / (0.7f / Time.deltaTime));
        if (add > 2 || add < -2)
        {
            while (powerNumNow != powerNum)
            {
                // A negative product means the next step would pass the target, so the step is cut
                // to the remainder. For example, at 95 with a target of 100 and a step of 20, 5 ×
                // (−15) < 0, so the step becomes 5.
                if ((powerNum - powerNumNow) * (powerNum - (add + powerNumNow)) < 0)
                {
                    add = powerNum - powerNumNow;
                }
                powerNumNow += add;
                UpdatePower();
                yield return null;
            }
        }
        else
        {
            // Changes too small for a step above 2 move 3 per frame, so the count always advances.
            if (powerNum - powerNumNow > 0)
            {
                add = 3;
            }
            else
            {
                add = -3;
            }
            while (powerNumNow != powerNum)
            {
                if ((powerNum - powerNumNow) * (powerNum - (add + powerNumNow)) < 0)
                {
                    add = powerNum - powerNumNow;
                }
                powerNumNow += add;
                UpdatePower();
                yield return null;
            }
        }
    }

    private void UpdatePower()
    {
        // The value is clamped to six digits because there are six digit images.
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
        // Digit count is floor(log10) + 1; for example, 12345 gives 5. Image i shows the 10^i
        // digit, so i = 1 gives 12345 / 10 % 10 = 4.
        for (int i = 0; i < (int)Mathf.Log10(powerNumNow) + 1; i++)
        {
            imgFightNum[i].gameObject.SetActive(true);
            imgFightNum[i].overrideSprite = panelSelectPet.spriteNum[(powerNumNow / (int)Mathf.Pow(10, i)) % 10];
        }
    }
}
