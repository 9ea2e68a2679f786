/*
 * Fills an upgrade panel with one unit's attribute values, the gain it would get from the next
 * level, progress bars against the level cap, and stage stars. Start picks the source from kind:
 * the current role, the current pet, or hallow slot 4. Each Updata method reads three rows from
 * ConfigData (the current level, the next level or the same row at the cap, and the cap level),
 * then writes texts and fill amounts and calls IfMax. A caller that sets isInLevelUp before a role
 * or pet refresh gets the star burst animation on levels that are multiples of 5. MaxStar and
 * MaxPetStar light the remaining stars one at a time, then run a callback.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// 繁荣度
/// </summary>
public class Prosperity : MonoBehaviour {

    /// <summary>
    /// Each UI array is indexed by attribute: 0 life, 1 atk, 2 crit rate, 3 crit damage, 4 dodge
    /// rate for a role or petBasic for a pet. The hallow view uses only 0 to 3. This array holds
    /// the current value.
    /// </summary>
    public Text[] textProsperity;
    /// <summary>
    /// Shows the gain from the next level. It is cleared to an empty string when that gain rounds
    /// to 0.
    /// </summary>
    public Text[] textProsperityAfter;
    /// <summary>
    /// Bar fill for the current value, as a fraction of the value at the level cap.
    /// </summary>
    public Image[] picFill;
    /// <summary>
    /// Bar fill for the next level's value, on the same cap scale as picFill, so the gap between
    /// the two bars shows the gain.
    /// </summary>
    public Image[] picFillAfter;
    /// <summary>
    /// Stage stars. Child 0 is the lit look and child 1 the unlit look, and each star also carries
    /// an Animator for the burst. Refreshes light the first stageI stars.
    /// </summary>
    public Transform[] star;
    /// <summary>
    /// Selects the data source in Start: 0 role, 1 pet, 2 hallow. Any other value leaves the panel
    /// as authored until a caller invokes an update.
    /// </summary>
    public int kind;
    /// <summary>
    /// Burst effect paired with the star one index above it: enlargeStar[k] goes with star[k+1].
    /// For stage s that is enlargeStar[s-2] with star[s-1].
    /// </summary>
    public GameObject[] enlargeStar;
    /// <summary>
    /// Upgrade indicator lines. IfMax shows them while a next level exists.
    /// </summary>
    public GameObject[] effectLine;

    /// <summary>
    /// Kept out of serialization. The role and pet refreshes read it to decide whether to play the
    /// star burst, then set it back to false.
    /// </summary>
    [System.NonSerialized]
    public bool isInLevelUp; //是否升级了

    void Start()
    {

        isInLevelUp = false;

        // The role and pet refreshes read the current selection from DataManager. The hallow index
        // is fixed at 4.
        switch (kind)
        {
            case 0:
                UpdataProsperity();
                break;
            case 1:
                UpdataPetProsperity(DataManager.Instance.curPetI);
                break;
            case 2:
                UpdataHolyProsperity(4);
                break;
        }
    }
    public void UpdataProsperity()
    {
        float[] prosperity = new float[5];
        float[] nextProsperity = new float[5];
        float[] limitProsperity = new float[5];
        // The config row index is the saved level cast to int, so roleConfigData for this role
        // needs a row at every reachable level up to its levelLimit.
        prosperity[0] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].life;
        prosperity[1] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].atk;
        prosperity[2] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].critRate;
        prosperity[3] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].critDamage;
        prosperity[4] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].dodgeRate;

        // At the level cap there is no row to look ahead to, so the next values copy the current
        // row. The gains then become 0 and are blanked, and both bars match.
        if ((int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level == ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit)
        {
            nextProsperity[0] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].life;
            nextProsperity[1] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].atk;
            nextProsperity[2] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].critRate;
            nextProsperity[3] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].critDamage;
            nextProsperity[4] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].dodgeRate;
        }
        else
        {
            nextProsperity[0] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level + 1].life;
            nextProsperity[1] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level + 1].atk;
            nextProsperity[2] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level + 1].critRate;
            nextProsperity[3] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level + 1].critDamage;
            nextProsperity[4] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level + 1].dodgeRate;
        }
        // The cap row is found through the levelLimit stored in the current row. All bars are
        // scaled to that row's values.
        limitProsperity[0] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit].life;
        limitProsperity[1] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit].atk;
        limitProsperity[2] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit].critRate;
        limitProsperity[3] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit].critDamage;
        limitProsperity[4] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit].dodgeRate;

        // Life and atk are shown as truncated integers. Indices 2 to 4 hold fractions shown as
        // whole percents, e.g. critRate 0.15 with next 0.18 gives "15%" and "+3%". Each value is
        // truncated before subtracting, so 0.155 to 0.162 shows "+1%".
        for (int i = 0; i < 5; i++)
        {
            if (i == 0 || i == 1)
            {
                textProsperity[i].text = ((int)prosperity[i]).ToString();
                textProsperityAfter[i].text = string.Format("+{0}", (int)nextProsperity[i] - (int)prosperity[i]);
            }
            else if (i == 2 || i == 3 || i == 4)
            {
                textProsperity[i].text = string.Format("{0}%", (int)(prosperity[i] * 100));
                textProsperityAfter[i].text = string.Format("+{0}%", (int)(nextProsperity[i] * 100) - (int)(prosperity[i] * 100));
            }
            // Recomputes the same integer or percent difference written above. A zero result hides
            // the gain text instead of showing "+0" or "+0%".
            if ((i < 2 ? (int)nextProsperity[i] - (int)prosperity[i] : (int)(nextProsperity[i] * 100) - (int)(prosperity[i] * 100)) == 0)
            {
                textProsperityAfter[i].text = string.Empty;
            }

            // For example, atk 120 with a cap of 600 fills 0.2 of the bar. A next value of 150
            // fills the after bar to 0.25.
            picFill[i].fillAmount =  prosperity[i] / limitProsperity[i];
            picFillAfter[i].fillAmount = nextProsperity[i] / limitProsperity[i];
            // Resets every star to unlit first, so a role with a lower stage than the one shown
            // before does not keep stale lit stars.
            star[i].GetChild(0).gameObject.SetActive(false);
            star[i].GetChild(1).gameObject.SetActive(true);
        }

        // Lights stars 0 to stageI-1. The break at 5 keeps a stage above 5 from indexing past the
        // five stars.
        for (int i = 0; i < (int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI; i++)
        {
            if (i == 5)
            {
                break;
            }
            star[i].GetChild(0).gameObject.SetActive(true);
            star[i].GetChild(1).gameObject.SetActive(false);
        }

        // Plays only on a refresh flagged as a level-up that lands on a multiple of 5. It uses
        // stageI-1 for the star and stageI-2 for the burst, e.g. stage 3 uses star[2] and
        // enlargeStar[1], so stageI must be at least 2 here. Toggling the star off and on restarts
        // its Animator from the first state.
        if (isInLevelUp && (int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level % 5 == 0)
        {
            enlargeStar[(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI - 2].SetActive(true);
            star[(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI - 1].GetComponent<Animator>().enabled = true;
            star[(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI - 1].gameObject.SetActive(false);
            star[(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI - 1].gameObject.SetActive(true);
            StartCoroutine(CloseEnlarge((int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI));
        }
        // Reuses the same cap test as the next-level lookup, so the lines hide exactly when the
        // gains are forced to 0.
        IfMax((int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level == ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit);
        // Cleared so a later plain refresh of the same role does not replay the burst.
        isInLevelUp = false;
    }

    /// <summary>
    /// Takes a stage number, using the same mapping as the level-up branch: after 1.5 seconds of
    /// scaled time it hides enlargeStar[i-2] and stops the Animator on star[i-1]. With the time
    /// scale at 0, WaitForSeconds never completes.
    /// </summary>
    IEnumerator CloseEnlarge(int i)
    {
        yield return new WaitForSeconds(1.5f);
        enlargeStar[i - 2].SetActive(false);
        star[i - 1].GetComponent<Animator>().enabled = false;
    }

    /// <summary>
    /// 隐藏升级线
    /// </summary>
    void IfMax(bool isMax)
    {
        // At the cap there is no next level to point to, so the lines are hidden. Otherwise every
        // line is re-shown, which undoes an earlier hide when the panel switches to a unit below
        // its cap.
        if (isMax)
        {
            foreach (var item in effectLine)
            {
                item.SetActive(false);
            }
        }
        else
        {
            foreach (var item in effectLine)
            {
                item.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 宠物繁荣度初始化
    /// </summary>
    /// <param name="curSlectI"></param>
    public void UpdataPetProsperity(int curSlectI)
    {
        // Follows the same steps as the role refresh, with two differences: the pet cap is fixed
        // at level 20 rather than read from a levelLimit field, and index 4 is petBasic.
        float[] prosperity = new float[5];
        float[] nextProsperity = new float[5];
        float[] limitProsperity = new float[5];
        prosperity[0] = ConfigData.Instance().petConfigData[curSlectI][(int)DataManager.Instance._savePets[curSlectI].petLevel].life;
        prosperity[1] = ConfigData.Instance().petConfigData[curSlectI][(int)DataManager.Instance._savePets[curSlectI].petLevel].atk;
        prosperity[2] = ConfigData.Instance().petConfigData[curSlectI][(int)DataManager.Instance._savePets[curSlectI].petLevel].critRate;
        prosperity[3] = ConfigData.Instance().petConfigData[curSlectI][(int)DataManager.Instance._savePets[curSlectI].petLevel].critDamage;
        prosperity[4] = ConfigData.Instance().petConfigData[curSlectI][(int)DataManager.Instance._savePets[curSlectI].petLevel].petBasic;

        // Level 20 counts as max, so the next values copy the current row and no index 21 is read.
        if ((int)DataManager.Instance._savePets[curSlectI].petLevel == 20)
        {
            nextProsperity[0] = ConfigData.Instance().petConfigData[curSlectI][(int)DataManager.Instance._savePets[curSlectI].petLevel].life;
            nextProsperity[1] = ConfigData.Instance().petConfigData[curSlectI][(int)DataManager.Instance._savePets[curSlectI].petLevel].atk;
            nextProsperity[2] = ConfigData.Instance().petConfigData[curSlectI][(int)DataManager.Instance._savePets[curSlectI].petLevel].critRate;
            nextProsperity[3] = ConfigData.Instance().petConfigData[curSlectI][(int)DataManager.Instance._savePets[curSlectI].petLevel].critDamage;
            nextProsperity[4] = ConfigData.Instance().petConfigData[curSlectI][(int)DataManager.Instance._savePets[curSlectI].petLevel].petBasic;
        }
        else
        {
            nextProsperity[0] = ConfigData.Instance().petConfigData[curSlectI][(int)DataManager.Instance._savePets[curSlectI].petLevel + 1].life;
            nextProsperity[1] = ConfigData.Instance().petConfigData[curSlectI][(int)DataManager.Instance._savePets[curSlectI].petLevel + 1].atk;
            nextProsperity[2] = ConfigData.Instance().petConfigData[curSlectI][(int)DataManager.Instance._savePets[curSlectI].petLevel + 1].critRate;
            nextProsperity[3] = ConfigData.Instance().petConfigData[curSlectI][(int)DataManager.Instance._savePets[curSlectI].petLevel + 1].critDamage;
            nextProsperity[4] = ConfigData.Instance().petConfigData[curSlectI][(int)DataManager.Instance._savePets[curSlectI].petLevel + 1].petBasic;
        }
        // Bars are scaled against row 20, so petConfigData for each pet needs at least 21 rows.
        limitProsperity[0] = ConfigData.Instance().petConfigData[curSlectI][20].life;
        limitProsperity[1] = ConfigData.Instance().petConfigData[curSlectI][20].atk;
        limitProsperity[2] = ConfigData.Instance().petConfigData[curSlectI][20].critRate;
        limitProsperity[3] = ConfigData.Instance().petConfigData[curSlectI][20].critDamage;
        limitProsperity[4] = ConfigData.Instance().petConfigData[curSlectI][20].petBasic;

        for (int i = 0; i < 5; i++)
        {
            // Unlike the role view, index 4 (petBasic) is shown as an integer, and only crit rate
            // and crit damage become percentages.
            if (i == 0 || i == 1 || i == 4)
            {
                textProsperity[i].text = ((int)prosperity[i]).ToString();
                textProsperityAfter[i].text = string.Format("+{0}", (int)nextProsperity[i] - (int)prosperity[i]);
            }
            else if (i == 2 || i == 3)
            {
                textProsperity[i].text = string.Format("{0}%", (int)(prosperity[i] * 100));
                textProsperityAfter[i].text = string.Format("+{0}%", (int)(nextProsperity[i] * 100) - (int)(prosperity[i] * 100));
            }
            // The zero test uses the percent difference only for indices 2 and 3, matching the
            // formatting choice above.
            if ((i == 2 || i == 3 ? (int)(nextProsperity[i] * 100) - (int)(prosperity[i] * 100) : (int)nextProsperity[i] - (int)prosperity[i]) == 0)
            {
                textProsperityAfter[i].text = string.Empty;
            }

            picFill[i].fillAmount = prosperity[i] / limitProsperity[i];
            picFillAfter[i].fillAmount = nextProsperity[i] / limitProsperity[i];
            star[i].GetChild(0).gameObject.SetActive(false);
            star[i].GetChild(1).gameObject.SetActive(true);
        }

        // Lights stars from the pet's petStageI. As in the role view, it stops at five.
        for (int i = 0; i < (int)DataManager.Instance._savePets[curSlectI].petStageI; i++)
        {
            if (i == 5)
            {
                break;
            }
            star[i].GetChild(0).gameObject.SetActive(true);
            star[i].GetChild(1).gameObject.SetActive(false);
        }

        // Same burst rules as the role view, with petStageI in place of stageI, so petStageI must
        // be at least 2 when this fires.
        if (isInLevelUp && (int)DataManager.Instance._savePets[curSlectI].petLevel % 5 == 0)
        {
            enlargeStar[(int)DataManager.Instance._savePets[curSlectI].petStageI - 2].SetActive(true);
            star[(int)DataManager.Instance._savePets[curSlectI].petStageI - 1].GetComponent<Animator>().enabled = true;
            star[(int)DataManager.Instance._savePets[curSlectI].petStageI - 1].gameObject.SetActive(false);
            star[(int)DataManager.Instance._savePets[curSlectI].petStageI - 1].gameObject.SetActive(true);
            StartCoroutine(CloseEnlarge((int)DataManager.Instance._savePets[curSlectI].petStageI));
        }

        // The pet cap is hard-coded at 20, the same value used for the next-level and cap rows.
        IfMax((int)DataManager.Instance._savePets[curSlectI].petLevel == 20);
        isInLevelUp = false;
    }
    /// <summary>
    /// Lights stars from index beforeStageI up to the role's levelLimit/5 + 1, exclusive. For
    /// example, levelLimit 20 gives 5, so stars beforeStageI to 4 light up. It reads
    /// enlargeStar[i-1], so beforeStageI must be at least 1.
    /// </summary>
    public IEnumerator MaxStar(int beforeStageI,System.Action act)
    {
        for (int i = beforeStageI; i < (ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit / 5 + 1); i++)
        {
            star[i].GetChild(0).gameObject.SetActive(true);
            star[i].GetChild(1).gameObject.SetActive(false);
            // Turning the burst off before on restarts it even if an earlier CloseEnlarge has not
            // yet hidden it.
            enlargeStar[i - 1].SetActive(false);
            enlargeStar[i - 1].SetActive(true);
            star[i].GetComponent<Animator>().enabled = true;
            star[i].gameObject.SetActive(false);
            star[i].gameObject.SetActive(true);
            // CloseEnlarge(i+1) maps back to enlargeStar[i-1] and star[i], the pair just started.
            StartCoroutine(CloseEnlarge(i + 1));
            // The pause uses unscaled time, so it runs while the game is paused. When
            // PanelAotemanUpdate.beforeAtmI no longer equals curPlayerI, the break only ends this
            // wait. The for loop still lights the remaining stars, with no delay between them.
            float endTime = Time.unscaledTime + 0.5f;
            while (Time.unscaledTime < endTime)
            {
                if (PanelAotemanUpdate.beforeAtmI != DataManager.Instance.curPlayerI)
                {
                    break;
                }
                yield return null;
            }
        }
        // Runs after the loop finishes, including when the wait was cut short by a role change.
        act.Invoke();
    }

    public IEnumerator MaxPetStar(int beforeStageI, System.Action act)
    {
        // Always runs to the fifth star, matching the fixed pet cap. Unlike MaxStar, it turns the
        // burst on without first turning it off, so a burst that is still active is not restarted.
        for (int i = beforeStageI; i < 5; i++)
        {
            star[i].GetChild(0).gameObject.SetActive(true);
            star[i].GetChild(1).gameObject.SetActive(false);
            enlargeStar[i - 1].SetActive(true);
            star[i].GetComponent<Animator>().enabled = true;
            star[i].gameObject.SetActive(false);
            star[i].gameObject.SetActive(true);
            StartCoroutine(CloseEnlarge(i + 1));
            float endTime = Time.unscaledTime + 0.5f;
            // Same unscaled 0.5 second pause. Here it ends early when PanelPetUpdate.beforePetI
            // differs from the current pet.
            while (Time.unscaledTime < endTime)
            {
                if (PanelPetUpdate.beforePetI != DataManager.Instance.curPetI)
                {
                    break;
                }
                yield return null;
            }
        }
        act.Invoke();
    }

    /// <summary>
    /// 圣器繁荣度初始化
    /// </summary>
    public void UpdataHolyProsperity(int currentHolyIndex)
    {
        // A hallow has four attributes, and every one is a percent bonus. This refresh does not
        // touch the stars, and it neither reads nor resets isInLevelUp.
        float[] prosperity = new float[4];
        float[] nextProsperity = new float[4];
        float[] limitProsperity = new float[4];
        int currentLevel = (int)DataManager.Instance._saveHallows[currentHolyIndex].hallowLevel;
        HallowData holyData = ConfigData.Instance().hallowConfigData[currentHolyIndex][currentLevel];

        prosperity[0] = holyData.lifeAddPercent;
        prosperity[1] = holyData.atkAddPercent;
        prosperity[2] = holyData.critRateAddPercent;
        prosperity[3] = holyData.critDamageAddPercent;

        // As in the role view, reaching levelLimit copies the current values so the gains become 0
        // and both bars match.
        if (currentLevel == holyData.levelLimit)
        {
            nextProsperity[0] = prosperity[0];
            nextProsperity[1] = prosperity[1];
            nextProsperity[2] = prosperity[2];
            nextProsperity[3] = prosperity[3];
        }
        else
        {
            nextProsperity[0] = ConfigData.Instance().hallowConfigData[currentHolyIndex][currentLevel + 1].lifeAddPercent;
            nextProsperity[1] = ConfigData.Instance().hallowConfigData[currentHolyIndex][currentLevel + 1].atkAddPercent;
            nextProsperity[2] = ConfigData.Instance().hallowConfigData[currentHolyIndex][currentLevel + 1].critRateAddPercent;
            nextProsperity[3] = ConfigData.Instance().hallowConfigData[currentHolyIndex][currentLevel + 1].critDamageAddPercent;
        }

        // The cap row comes from the current row's levelLimit, and every bar is scaled against it.
        limitProsperity[0] = ConfigData.Instance().hallowConfigData[currentHolyIndex][holyData.levelLimit].lifeAddPercent;
        limitProsperity[1] = ConfigData.Instance().hallowConfigData[currentHolyIndex][holyData.levelLimit].atkAddPercent;
        limitProsperity[2] = ConfigData.Instance().hallowConfigData[currentHolyIndex][holyData.levelLimit].critRateAddPercent;
        limitProsperity[3] = ConfigData.Instance().hallowConfigData[currentHolyIndex][holyData.levelLimit].critDamageAddPercent;

        // Only the UI elements at indices 0 to 3 are written. Element 4 keeps whatever it showed
        // before.
        for (int i = 0; i < 4; i++)
        {
            // For example, lifeAddPercent 0.08 rising to 0.1 shows "8%" and "+2%". When both
            // truncate to the same percent, the gain text is blanked.
            textProsperity[i].text = string.Format("{0}%", (int)(prosperity[i] * 100));
            textProsperityAfter[i].text = string.Format("+{0}%", (int)(nextProsperity[i] * 100) - (int)(prosperity[i] * 100));
            if ((int)(nextProsperity[i] * 100) - (int)(prosperity[i] * 100) == 0)
            {
                textProsperityAfter[i].text = string.Empty;
            }

            picFill[i].fillAmount = prosperity[i] / limitProsperity[i];
            picFillAfter[i].fillAmount = nextProsperity[i] / limitProsperity[i];
        }

        IfMax(currentLevel == holyData.levelLimit);
    }
}
