/*
 * Seven-day login reward panel. Persistent progress lives on GameManager: saveGetLoginRewardNum
 * counts claimed days (0 to 7), saveGetLoginRewardDay holds the day-of-year of the last claim, and
 * curRewardDayNum marks the claimable day. UpdateDisplay is run on enable and after each claim to
 * grey, tick and highlight days from those values. BtnReceive grants one reward per day, saves,
 * and closes to the main panel half a second later. If nothing can be claimed, it routes to
 * PanelSevenDayBack.self instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelSevenLogin : MonoBehaviour
{
    public static PanelSevenLogin self;

    public Button btnRecieve;
    public Image[] imgDay;
    public Image[] imgDay2;
    public Text[] textDayNum;
    public Image[] imgItem;
    public Sprite[] spItem;
    public Image[] imgTick;
    public Text[] textItemNum;
    public Image[] imgBlue;
    public Image[] imgYellow;
    public Text btnReceiveText;
    public Transform btnLight;
    public Image[] btnReceive;
    public Sprite[] btnReceiveSprite;
    public Animator[] aniBox;
    public Text textSevenName;
    public Transform sevenDayGou;
    public Transform sevenDayLight;
    public GameObject[] goGleame;
    public GameObject[] goEffectLight;

	void Awake ()
    {
        EventTriggerListener.Get(btnRecieve.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        self = this;
    }

    void OnEnable()
    {
        UpdateDisplay();
    }

    public void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        BtnReceive();
    }

    public RewardDatas[] rewardDatas;
    /// <summary>
    /// Only set true inside UpdateDisplay and only cleared by a successful claim, so it drives the
    /// button's claim or claimed look.
    /// </summary>
    bool isNoReceive = false;       // 判断当前天数是否领取
    public void BtnReceive()
    {
        // Nothing to claim when all seven are taken, or when a claim was already made on today's
        // day-of-year; the zero check lets the first claim through whatever day is stored.
        if (GameManager.Instance.saveGetLoginRewardNum >= 7 || ( GameManager.Instance.saveGetLoginRewardDay == DateTime.Now.DayOfYear && GameManager.Instance.saveGetLoginRewardNum != 0 ))
        {
            PanelSevenDayBack.self.OnClickBack();
        }
        else
        {
            // The claimed count doubles as the reward index: with 2 days claimed, rewardDatas[2],
            // the third day, is granted.
            DataManager.Instance.AddGameItem(rewardDatas[GameManager.Instance.saveGetLoginRewardNum].itemType, rewardDatas[GameManager.Instance.saveGetLoginRewardNum].rewardNums);
            if (GameManager.Instance.saveGetLoginRewardNum == 6)
            {
                sevenDayLight.gameObject.SetActive(true);
            }
            GameManager.Instance.saveGetLoginRewardNum++;
            GameManager.Instance.saveGetLoginRewardDay = DateTime.Now.DayOfYear;
            // Making curRewardDayNum equal the claimed count is what turns off the highlight and
            // isNoReceive in the next UpdateDisplay.
            GameManager.Instance.curRewardDayNum = GameManager.Instance.saveGetLoginRewardNum;
            DataManager.Instance.SetSaveData();
            GameManager.Instance.saveSevenLoginData();

            // Cleared before the refresh so the button switches to its claimed sprite and text.
            isNoReceive = false;
            UpdateDisplay();
            StartCoroutine(StartCoutine());

            // After the seventh claim the count is 7 and these arrays are not touched; otherwise
            // the just-claimed slot is index count-1, e.g. 3 claimed gives slot 2.
            if (GameManager.Instance.saveGetLoginRewardNum < 7)
            {
                Gleame(GameManager.Instance.saveGetLoginRewardNum - 1);
                goEffectLight[GameManager.Instance.saveGetLoginRewardNum - 1].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Waits 0.5 seconds, then opens PanelMain before closing this panel and resetting to camera 0.
    /// </summary>
    IEnumerator StartCoutine()
    {
        yield return new WaitForSeconds(0.5f);
        UIManager.mInstance.OpenUI(EnumUIType.PanelMain);
        UIManager.mInstance.CloseUI(EnumUIType.PanelSevenLogin);
        Canvas3DManager.Instance.ChangeCamera(0);
    }

    void Gleame(int i)
    {
        goGleame[i].SetActive(true);
    }
    /// <summary>
    /// 刷新界面
    /// </summary>
    public void UpdateDisplay()
    {
        // Only the first six day labels exist here; each claimed day (index below the claimed
        // count) is greyed.
        for (int i = 0; i < 6; i++)
        {
            textDayNum[i].text = string.Format(LanguageManager.instance.GetString("第{0}天"), i + 1);

            if (i < GameManager.Instance.saveGetLoginRewardNum)
            {
                imgDay[i].color = Color.gray;
                imgDay2[i].color = Color.gray;
            }
        }

        for (int i = 0; i < 7; i++)
        {
            // A day is highlighted only while curRewardDayNum differs from the claimed count; e.g.
            // cur 3 and claimed 2 highlight index 2 and arm the claim button.
            if (GameManager.Instance.curRewardDayNum != GameManager.Instance.saveGetLoginRewardNum && i == GameManager.Instance.curRewardDayNum - 1)
            {
                isNoReceive = true;
                // Index 6, the seventh day, breaks before any array access in both branches, so
                // the per-day arrays need only six entries; the seventh day still sets
                // isNoReceive.
                if (i == 6)
                {
                    break;
                }

                imgYellow[i].gameObject.SetActive(true);
                goEffectLight[i].gameObject.SetActive(true);
                textItemNum[i].text = string.Format("x{0}", rewardDatas[i].rewardNums);
                
            }
            else
            {
                if (i == 6)
                {
                    break;
                }
                textItemNum[i].text = string.Format("x{0}", rewardDatas[i].rewardNums);
                imgYellow[i].gameObject.SetActive(false);
                if (i < GameManager.Instance.saveGetLoginRewardNum)
                {
                    imgBlue[i].color = Color.gray;
                    imgYellow[i].color = Color.gray;
                }
            }
            // Icons and ticks are reached only for indices 0 to 5 because of the breaks above.
            imgItem[i].overrideSprite = spItem[i];
            if (i < GameManager.Instance.saveGetLoginRewardNum)
            {
                imgTick[i].gameObject.SetActive(true);
                imgItem[i].color = Color.gray;
            }
        }

        if (isNoReceive)
        {
            for (int i = 0; i < aniBox.Length; i++)
            {
                aniBox[i].enabled = true;
            }
            for (int i = 0; i < btnReceive.Length; i++)
            {
                // Sprite 0 is the claimable look, sprite 1 the claimed look.
                btnReceive[i].sprite = btnReceiveSprite[0];
            }
            btnReceiveText.text = LanguageManager.instance.GetString("领取");
            btnLight.gameObject.SetActive(true);
        }
        else
        {
            for (int i = 0; i < aniBox.Length; i++)
            {
                aniBox[i].enabled = false;
            }
            for (int i = 0; i < btnReceive.Length; i++)
            {
                btnReceive[i].sprite = btnReceiveSprite[1];
            }
            btnReceiveText.text = LanguageManager.instance.GetString("已领取");
            btnLight.gameObject.SetActive(false);
        }
        // All seven claimed shows the seventh-day tick.
        if (GameManager.Instance.saveGetLoginRewardNum == 7)
        {
            sevenDayGou.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// One reward per day, indexed 0 to 6 by the claimed count, set in the inspector.
    /// </summary>
    [Serializable]
    public class RewardDatas
    {
        public ItemIdEnum itemType;
        public int rewardNums;
    }
}
