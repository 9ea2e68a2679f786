/*
 * Drives a six-chapter carousel for picking a chapter: the chapter in front is `firstIndex`, and
 * the other five sit at fixed slots counted from it. The slider's before/next gestures and taps on
 * a chapter go through `OnClickStar`. For a neighbouring chapter it starts a timed rotation:
 * `WillSwitchStar` moves the carousel one slot every 0.5 s through `SwitchingStar`, and
 * `SwitchedStar` refreshes the name and effects once the last move is nearly done. A tap on the
 * front chapter goes to `OnClickStart`, which opens the chapter only if `unLockNum` allows it.
 * `changeTime` is a cooldown shared by these paths, and `DataManager.curSelectPlane` keeps the
 * front chapter between openings.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using LitJson;

public class PanelSelectChapter : MonoBehaviour
{
    public RectTransform[] tfChapter;
    public RectTransform[] tfCapterLayer;
    public GameObject[] goChapterLock;
    public GameObject[] goLockUI;
    public SlideEventTrigger slider;
    public GameObject goChapterName;
    public Image imgChapterName;
    public Sprite[] spChapterName;
    public Image imgTextChapterName;

    public GameObject tips;
    public Text textTips;

    //三宝虫动画
    public GameObject[] effect;

    //second star need hide
    public GameObject[] gObjeHideUI;

    // 三星未选中变成蓝色
    public GameObject[] gObjEffectFour;

    /// <summary>
    /// Screen slot for each offset from the front chapter: index 0 is the front, 1 is next and 5 is
    /// previous. Each entry is divided by 27 and shifted up by 500, so slot 0 lands near (-1.94,
    /// 499.26).
    /// </summary>
    Vector3[] position = new Vector3[] {	new Vector3(-52.4f, -19.95f, 0f),
        new Vector3(233f, -20.45f, 0f),
        new Vector3(396.7f, 4.9f, 0f),
        new Vector3(126.9f, 54.5f, 0f),
        new Vector3(-251.6f, 38.1f, 0f),
        new Vector3(-329.1f, -13.2f, 0f)
    };

    /// <summary>
    /// Scale for each slot, indexed the same way as `position`, so the front chapter is the largest
    /// at 1.2.
    /// </summary>
    float[] size = new float[] { 1.2f, 0.9f, 0.4f, 0.36f, 0.28f, 0.5f };

    public Vector3[] OriPositionV3;

    /// <summary>
    /// Index (0 to 5) of the chapter in front; every other slot is `(firstIndex + offset) % 6`.
    /// </summary>
    int firstIndex;

    /// <summary>
    /// Number of unlocked chapters; chapter index `i` counts as locked when `unLockNum &lt;= i`.
    /// </summary>
    int unLockNum;

    bool hadClick;

    /// <summary>
    /// Seconds left before another rotation may start; `Update` counts it down.
    /// </summary>
    private float changeTime;

    void Awake()
    {
        firstIndex = 0;
        hadClick = false;
        slider.setMoveAction(OnClickBefore, OnClickNext, OnClickClick);
    }

    void OnEnable()
    {
        // Integer division gives one more chapter per five passed: with `savePassChapterI` 9, (9 +
        // 1) / 5 + 1 = 3; with -1 it is 1.
        unLockNum = ((int)DataManager.Instance.savePassChapterI + 1) / 5 + 1;
        if (Singleton<Version>.mInstance.IsApply)
        {
            if (unLockNum > 3)
            {
                unLockNum = 3;
            }
        }

        // A value of 0 skips this block, and the default layout from `Start` is used instead.
        if (DataManager.Instance.curSelectPlane != 0) { //正在选择的章节
            firstIndex = DataManager.Instance.curSelectPlane;
            // `SetSiblingIndex` shifts the other siblings, so the final draw order comes from
            // making these six calls in this order.
            tfCapterLayer[firstIndex].SetSiblingIndex(4);
            tfCapterLayer[(firstIndex + 1) % 6].SetSiblingIndex(3);
            tfCapterLayer[(firstIndex + 2) % 6].SetSiblingIndex(2);
            tfCapterLayer[(firstIndex + 3) % 6].SetSiblingIndex(1);
            tfCapterLayer[(firstIndex + 4) % 6].SetSiblingIndex(1);
            tfCapterLayer[(firstIndex + 5) % 6].SetSiblingIndex(3);
            Tool.SetPositionZ(tfChapter[firstIndex], -10);
            Tool.SetPositionZ(tfChapter[(firstIndex + 1) % 6], -8);
            Tool.SetPositionZ(tfChapter[(firstIndex + 2) % 6], -6);
            Tool.SetPositionZ(tfChapter[(firstIndex + 3) % 6], -4);
            Tool.SetPositionZ(tfChapter[(firstIndex + 4) % 6], -4);
            Tool.SetPositionZ(tfChapter[(firstIndex + 5) % 6], -8);
            for (int i = 0; i < 6; i++)
            {
                tfChapter[(firstIndex + i) % 6].position = position[i] / 27 + new Vector3(0, 500, 0);
                // A near-zero tween duration snaps each chapter to its slot's scale at once.
                tfChapter[(firstIndex + i) % 6].DOScale(size[i], 0.001f);
            }

            imgTextChapterName.sprite = spChapterName[firstIndex];
            if (unLockNum < firstIndex + 1)
            {
                imgChapterName.color = Color.grey;
            }
            else
            {
                imgChapterName.color = Color.white;
            }
        }

        OnlyStatus(gObjEffectFour, firstIndex, true);
        // Registers the back action on the UI manager's list; `OnDisable` removes the last entry,
        // so these two stay paired.
        Singleton<UIManager>.mInstance.PanelAction.Add(delegate
        {
            OnClickBack();
        });

        DataManager.Instance.OpenScreenAdvertisement(4);
    }

    void OnDisable()
    {
        // Removes the last back action only when the list is not empty; this assumes this panel's
        // entry is still the last one.
        if (Singleton<UIManager>.mInstance.PanelAction.Count >= 1)
        {
            Singleton<UIManager>.mInstance.PanelAction.RemoveAt(Singleton<UIManager>.mInstance.PanelAction.Count - 1);
        }
    }

    void Start()
    {
        DataManager.Instance.GetPower();
        // Lays out the carousel with instant scaling. When `OnEnable` already restored a saved
        // front chapter, this repeats the same layout.
        for (int i = 0; i < 6; i++)
        {
            tfChapter[(firstIndex + i) % 6].position = position[i] / 27 + new Vector3(0, 500, 0);
            tfChapter[(firstIndex + i) % 6].DOScale(size[i], 0f);
        }
        OnlyStatus(effect, firstIndex, true);
        UpdateLock(firstIndex);
    }

    void Update()
    {
        if (changeTime > 0)
            changeTime -= Time.deltaTime;
    }

    void OnClickClick()
    {
    }



    public void OnClickBefore()
    {
        // Adding 5 modulo 6 steps back one: from index 0 this gives 5.
        OnClickStar((firstIndex + 5) % 6);
    }

    public void OnClickNext()
    {
        OnClickStar((firstIndex + 1) % 6);
    }



    public void OnClickBack()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectChapter);
        // With fewer than one chapter passed, back leads to `PanelSelectAoteman`; otherwise it
        // leads to `PanelSelectPet` unless `Version.Jump(2)` returns true.
        if (DataManager.Instance.savePassChapterI < 1)
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectAoteman);
        }
        else if (!Singleton<Version>.mInstance.Jump(2))
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectPet);
        }
    }

    public void OnClickBossChallenge()
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelBossChallenge);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectChapter);
    }

    public void OnClickParadiseLost()
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelParadiseLost);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectChapter);
    }

    public void OnClickVip()
    {
        Logment.Instance.SetPageLog(false, "选关界面", "VIP按钮", Singleton<UIManager>.mInstance.beforePanelName);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGift);
        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGift).GetComponent<PanelGift>().Init(6);
    }

    public void OnClickDraw()
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelDraw);
    }

    public void OnClickAchievement()
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelAchieve);
    }

    public void OnClickStar(int i)
    {
        if (DataManager.Instance.savePassChapterI < 0)
        {
            DataManager.Instance.SetEndTeach();
        }

        // Sets the cooldown to 0.5 s for each slot the carousel will rotate, matching how long
        // `WillSwitchStar` runs. A tap on the front chapter skips this cooldown.
        if (i == (firstIndex + 1) % 6 || (firstIndex + 5) % 6 == i)
        {
            if (changeTime > 0)
                return;

            changeTime = 0.5f;
        }
        else if (i == (firstIndex + 2) % 6 || i == (firstIndex + 4) % 6)
        {
            if (changeTime > 0)
                return;
            changeTime = 1;
        }
        else if (i == (firstIndex + 3) % 6)
        {
            if (changeTime > 0)
                return;
            changeTime = 1.5f;
        }

        AllStatus(effect, false);
        UpdateLock(i);
        // Chooses the shorter direction: offsets 1 to 3 rotate forward, while offsets 4 and 5
        // rotate backward by 2 and 1 steps.
        if (firstIndex == i)
        {
            OnClickStart(i);
        }
        else if (i == (firstIndex + 1) % 6)
        {
            StartCoroutine(WillSwitchStar(1, true));
        }
        else if (i == (firstIndex + 2) % 6)
        {
            StartCoroutine(WillSwitchStar(2, true));
        }
        else if (i == (firstIndex + 3) % 6)
        {
            StartCoroutine(WillSwitchStar(3, true));
        }
        else if (i == (firstIndex + 4) % 6)
        {
            StartCoroutine(WillSwitchStar(2, false));
        }
        else if (i == (firstIndex + 5) % 6)
        {
            StartCoroutine(WillSwitchStar(1, false));
        }
    }

    IEnumerator DisPlayLockTips(int i)
    {
        textTips.text = LanguageManager.instance.GetString("尚未解锁");
        tips.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        tips.SetActive(false);
    }

    public void OnClickStart(int i)
    {
        // When `IsApply` is set, any index of 3 or more shows the tip. Otherwise the tip shows
        // only for a locked index. In both cases the return below blocks a locked chapter.
        if (i >= 3 && Singleton<Version>.mInstance.IsApply)
        {
            StartCoroutine(DisPlayLockTips(i));
        }

        if (!Singleton<Version>.mInstance.IsApply)
        {
            if (unLockNum <= i)
            {
                StartCoroutine(DisPlayLockTips(i));
            }
        }

        SoundManager.self.SetEffectAC(SoundManager.self.N_Start);
        if (unLockNum <= i)
        {
            return;
        }

        // Stores the chosen chapter before the goal panel opens.
        DataManager.Instance.selectPlanetI = i;

        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectChapter);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelChapterGoal);
    }

    IEnumerator WillSwitchStar(int times, bool isNext)
    {
        AllStatus(gObjEffectFour, false);

        // Runs in parallel with the step loop, so the name and effects update while the tweens are
        // still moving.
        StartCoroutine(SwitchedStar(times));
        for (int i = 0; i < times; i++)
        {
            if (isNext)
            {
                firstIndex = (firstIndex + 1) % 6;
                // Saves the front chapter after every step, so an interrupted rotation still
                // restores where it stopped.
                DataManager.Instance.curSelectPlane = firstIndex;
                SwitchingStar();
            }
            else
            {
                firstIndex = (firstIndex + 5) % 6;
                DataManager.Instance.curSelectPlane = firstIndex;
                SwitchingStar();
            }
            // Waits for the 0.5 s tweens to finish before the next step. With 3 steps, the moves
            // start at 0, 0.5 and 1.0 s.
            yield return new WaitForSeconds(0.5f);
        }


    }

    void SwitchingStar()
    {
        tfCapterLayer[firstIndex].SetSiblingIndex(4);
        tfCapterLayer[(firstIndex + 1) % 6].SetSiblingIndex(3);
        tfCapterLayer[(firstIndex + 2) % 6].SetSiblingIndex(2);
        tfCapterLayer[(firstIndex + 3) % 6].SetSiblingIndex(1);
        tfCapterLayer[(firstIndex + 4) % 6].SetSiblingIndex(1);
        tfCapterLayer[(firstIndex + 5) % 6].SetSiblingIndex(3);
        Tool.SetPositionZ(tfChapter[firstIndex], -10);
        Tool.SetPositionZ(tfChapter[(firstIndex + 1) % 6], -8);
        Tool.SetPositionZ(tfChapter[(firstIndex + 2) % 6], -6);
        Tool.SetPositionZ(tfChapter[(firstIndex + 3) % 6], -4);
        Tool.SetPositionZ(tfChapter[(firstIndex + 4) % 6], -4);
        Tool.SetPositionZ(tfChapter[(firstIndex + 5) % 6], -8);
        for (int i = 0; i < 6; i++)
        {
            // Tweens each chapter to its new slot over 0.5 s. The target z is the chapter's
            // current z divided by 27.
            tfChapter[(firstIndex + i) % 6].DOMove(position[i] / 27 + new Vector3(0, 500, 0) + new Vector3(0, 0, tfChapter[(firstIndex + i) % 6].position.z / 27), 0.5f).SetEase(Ease.Linear);
            tfChapter[(firstIndex + i) % 6].DOScale(size[i], 0.5f).SetEase(Ease.Linear);
        }
        goChapterName.SetActive(false);
    }

    IEnumerator SwitchedStar(int times)
    {
        // Fires 0.05 s before the last tween ends, when `firstIndex` already holds the final
        // chapter; for 3 steps this is 1.45 s.
        yield return new WaitForSeconds(times * 0.5f - 0.05f);
        imgTextChapterName.sprite = spChapterName[firstIndex];
        // Chapter index `firstIndex` is unlocked when `unLockNum >= firstIndex + 1`; otherwise the
        // name is greyed.
        if (unLockNum < firstIndex + 1)
        {
            imgChapterName.color = Color.grey;
        }
        else
        {
            imgChapterName.color = Color.white;
        }
        goChapterName.SetActive(true);

        OnlyStatus(effect, firstIndex, true);
        OnlyStatus(gObjEffectFour, firstIndex, true);
        hadClick = false;
    }

    void UpdateLock(int k)
    {
        // Clears all five lock markers first, then shows entries from `unLockNum - 1` through 4:
        // with `unLockNum` 3 these are 2, 3 and 4. The parameter `k` is not read.
        for (int i = 0; i < 5; i++)
        {
            goChapterLock[i].SetActive(false);
            goLockUI[i].SetActive(false);
        }

        for (int i = unLockNum - 1; i < 5; i++)
        {
            goChapterLock[i].SetActive(true);
        }
    }

    void AllStatus(GameObject[] obj, bool status)
    {
        foreach (GameObject item in obj)
        {
            item.SetActive(status);
        }
    }

    /// <summary>
    /// Sets every object to the opposite state, then sets only `obj[index]` to `status`, so the
    /// array must have more than `index` entries.
    /// </summary>
    void OnlyStatus(GameObject[] obj, int index, bool status)
    {
        foreach (GameObject item in obj)
        {
            item.SetActive(!status);
        }
        obj[index].SetActive(status);
    }




}

/// <summary>
/// Holds an item id and a selection index as public fields, with no behaviour of its own.
/// </summary>
public class TempUse
{
    public ItemIdEnum itemIdEnum;
    public int curSelect;
}
