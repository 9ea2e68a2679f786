/*
 * Runs a level "sweep" panel that spends energy for one or ten instant clears and shows the
 * rewards. Start reads the selected chapter's produce entries and hooks the buttons to
 * OnButtonClick. OnClickSweep checks and deducts energy, then calls GetItem to roll and grant
 * rewards, then OrderRhythm to lay out the result rows. For a ten-sweep, OrderRhythm arms the
 * isMove, moveCnt and interValTm fields, and Update then steps the content rect upward. Every item
 * array must hold at least ten entries, because ClearItem walks indices 0 to 9.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Globalization;

public class PanelSweep : MonoBehaviour
{
    public Button btnSweep;
    public Button btnSweepTen;
    public Button btnBack;
    public Button btnAgain;
    public Button btnGiveUp;
    public Text textCurrentEnergy;
    public Text firstGetText;
    public Transform sweep;
    public Transform sweepSuccess;
    /// <summary>
    /// Content rect holding the result rows; OrderRhythm sets its height and its local Y.
    /// </summary>
    public RectTransform things;

    /// <summary>
    /// Per-row objects indexed by sweep number 0 to 9, toggled together with goItems.
    /// </summary>
    public GameObject[] goReward;
    public GameObject[] goItems;

    /// <summary>
    /// Each itemN array is one reward column: column N shows the Nth produce entry, and its index
    /// is the sweep row.
    /// </summary>
    public Item[] item1;
    public Item[] item2;
    public Item[] item3;
    public Item[] item4;
    public Item[] item5;
    public float rhtthmTime;

    int sweepEnergy;
    int sweepTime;
    bool isTen;
    string[] produce;
    bool isMove;
    float interValTm;
    int moveCnt;

    private void Start()
    {
        // Without a PanelChapterGoal instance, no click handlers are registered and produce stays
        // null.
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelChapterGoal) == null)
            return;
        EventTriggerListener.Get(btnSweep.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnSweepTen.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnAgain.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnGiveUp.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        sweepEnergy = 1;
        sweepTime = 0;
        isTen = false;

        // Negative chapter selections fall back to 0, and the same index picks both the outer and
        // inner lookup keys.
        int chapterIndex = DataManager.Instance.selectChapterI <= 0 ? 0 : DataManager.Instance.selectChapterI;
        StageProduce_Data stage_data = ConfigData.Instance().levelProduceConfigData[chapterIndex][chapterIndex + 1];
        // Produce entries are separated by ';', and each is parsed later by GetItem.
        produce = stage_data.produces2.Split(';');
        ClearItem();
    }

    private void ClearItem()
    {
        for (int i = 0; i < 10; i++)
        {
            item1[i].gameObject.SetActive(false);
            item2[i].gameObject.SetActive(false);
            item3[i].gameObject.SetActive(false);
            item4[i].gameObject.SetActive(false);
            item5[i].gameObject.SetActive(false);
        }
    }

    void Update()
    {
        textCurrentEnergy.text = string.Format("{0}", EnargyManager.self.CurEnargy);

        if (isMove)
        {
            if (interValTm <= 0)
            {
                moveCnt++;
                // Y equals (63 + k) * k with k = moveCnt - 1. For example, moveCnt 1 gives 0, 2
                // gives 64 and 3 gives 130; the last step, moveCnt 10, gives 648.
                Tool.SetLocalPositionY(things, (63 + (moveCnt - 1)) * (moveCnt - 1));
                interValTm = 10;
                if (moveCnt >= 10)
                {
                    isMove = false;
                    interValTm = 0;
                }
            }
            else
            {
                // The countdown is reduced by Time.unscaledTime, the real seconds since startup,
                // not by the frame delta.
                interValTm -= Time.unscaledTime;
            }
        }
    }


    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == btnSweep.gameObject)
        {
            isTen = false;
            sweepTime = 1;
            OnClickSweep();
        }
        else if (go == btnSweepTen.gameObject)
        {
            isTen = true;
            sweepTime = 10;
            OnClickSweep();
        }
        else if (go == btnAgain.gameObject)
        {
            // A ten-sweep keeps sweepTime at 10, so Again repeats the same mode.
            if (!isTen)
                sweepTime = 1;
            OnClickSweep();
        }
        else if (go == btnGiveUp.gameObject)
        {
            OnClickGiveUp();
        }
    }

    public void OnClickSweep()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        StopAllCoroutines();

        if (!isTen)
        {
            // Failing the energy check opens the PanelTanChu popup with code 3 and leaves the
            // panels unchanged.
            if (EnargyManager.self.CurEnargy < sweepEnergy)
            {
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().Init(3);
                return;
            }
            EnargyManager.self.CurEnargy -= sweepEnergy;

            ClearItem();
            // sweepTime is 1 here, so this rolls and shows only row 0.
            GetItem(sweepTime - 1, 1);            
            OrderRhythm(sweepTime - 1, sweepTime);
        }
        else
        {
            if (EnargyManager.self.CurEnargy < sweepEnergy * sweepTime)
            {
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().Init(3);
                return;
            }
            // A ten-sweep costs sweepEnergy times 10, taken in one deduction.
            EnargyManager.self.CurEnargy -= sweepEnergy * sweepTime;

            ClearItem();
            GetItem(0, 10);            
            OrderRhythm(0, 10);
        }

        sweep.gameObject.SetActive(false);
        sweepSuccess.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the rows first, then reactivates them in the same call, playing the receive sound once
    /// per row.
    /// </summary>
    private void OrderRhythm(int start, int end)
    {
        for(int i = start; i < end; i++)
        {
            goReward[i].SetActive(false);
            goItems[i].SetActive(false);
        }

        // Height grows 136.6 per row, so ten rows give 1366.
        things.sizeDelta = new Vector2(524, 136.6f * end);

        if (isTen)
        {
            isMove = true;
            moveCnt = 0;
            // A zero interval makes Update take its first step on the next frame.
            interValTm = 0;

            firstGetText.text = LanguageManager.instance.GetString("第一次奖励");
        }
        else
        {
            // With end equal to 1 this yields (63 + 0) * 0 = 0, which resets the scroll to the
            // top.
            Tool.SetLocalPositionY(things, (63 + (end - 1)) * (end - 1));
            firstGetText.text = LanguageManager.instance.GetString("本次奖励");
        }
                        
        for (int i = start; i < end; i++ )
        {
            goReward[i].SetActive(true);
            goItems[i].SetActive(true);
            SoundManager.self.SetEffectAC(SoundManager.self.recieve);            
        }
    }

    public void OnClickGiveUp()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        StopAllCoroutines();

        sweep.gameObject.SetActive(false);
        sweepSuccess.gameObject.SetActive(false);
        // Only hides both sub-panels and shows the PanelTanChu popup with code 1, with no energy
        // refund.
        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().Init(1);
    }

    private void GetItem(int index, int times)
    {
        // Rows run from index up to index + times - 1; index itself is the loop variable.
        for (int i = index + times; index < i; index++)
        {
            // Only the first five produce entries are used, one per item column.
            for (int pro = 0; pro < Mathf.Min(produce.Length, 5); pro++)
            {
                string[] p = produce[pro].Split(',');
                // Entries need exactly five comma fields; field 0 is the item id, fields 2 and 3
                // are the range and field 4 is the drop chance. A non-numeric field throws from
                // Parse.
                if (p.Length != 5)
                    continue;
                ItemIdEnum itemId = (ItemIdEnum)int.Parse(p[0]);
                int min = int.Parse(p[2]);
                int max = int.Parse(p[3]);
                float probobility = float.Parse(p[4], CultureInfo.InvariantCulture);
                float ran = Random.Range(0f, 1f);
                // A probability of 1 always drops, and one of 0.3 drops when the roll is at most
                // 0.3.
                if (ran > probobility)
                    continue;
                // The integer Random.Range excludes max, so min 1 and max 3 yield 1 or 2; equal
                // bounds return min.
                int itemNum = Random.Range(min, max);
            
                if(pro == 0)
                {
                    item1[index].gameObject.SetActive(true);
                    if (item1[index].gameObject.activeSelf)
                        item1[index].SetInit(itemId, itemNum);
                }                 
                else if(pro == 1)
                {
                    item2[index].gameObject.SetActive(true);
                    if(item2[index].gameObject.activeSelf)
                        item2[index].SetInit(itemId, itemNum);
                }
                else if (pro == 2)
                {
                    item3[index].gameObject.SetActive(true);
                    if (item3[index].gameObject.activeSelf)
                        item3[index].SetInit(itemId, itemNum);
                }
                else if (pro == 3)
                {
                    item4[index].gameObject.SetActive(true);
                    if (item4[index].gameObject.activeSelf)
                        item4[index].SetInit(itemId, itemNum);
                }
                else if (pro == 4)
                {
                    item5[index].gameObject.SetActive(true);
                    if (item5[index].gameObject.activeSelf)
                        item5[index].SetInit(itemId, itemNum);
                }
            
                // Each drop is granted and saved immediately, so a ten-sweep can save up to fifty
                // times.
                Payment.Instance.AddItem(itemId, itemNum);
                DataManager.Instance.SetSaveData();
            }
        }
    }
}
