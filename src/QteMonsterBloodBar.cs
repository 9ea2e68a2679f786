/*
 * Draws a boss health bar split into stacked bars: a first bar holding firstBarHp, then 1000 HP
 * per higher bar, with the top bar holding lastBarHp. On enable it copies the HP state from mbb
 * and redraws. GetHurt and AddBlood then work out which bar the new HP falls in. They set the fill
 * and colour images, start a coroutine that eases the lagging layer toward the new value, and only
 * then subtract from monsterHp. They also refresh the bar-count digits, while GetHurt also updates
 * the combo counter and damage popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class QteMonsterBloodBar : MonoBehaviour
{
    public GamePanel gamePanel;
    public MonsterBloodBar mbb;

    public Image imgButtom;
    public Image imgMiddle;
    public Image imgTop;
    public Image[] imgBloodNum;
    public Sprite[] spBlood;

    public Image imgHead;

    private float monsterHp;//当前血量
    private int barNum;//当前第几管
    private int lastBarNum;//最后一管第几管
    private float firstBarHp;//第一管的血量
    private float lastBarHp;//最后一管的总血量
    private bool isOutBlood;
    private EnemyType enemyType;//怪物类型

    private int hitTime;//连击数
    public GameObject objHitNum;
    public Image[] imgNum;
    public Sprite[] spNum;

    void OnEnable()
    {
        hitTime = 0;
        // Every bar field is overwritten from mbb, so this panel always starts from the other
        // bar's current state.
        mbb.GetBlood(out monsterHp, out barNum, out lastBarNum, out firstBarHp, out lastBarHp, out isOutBlood, out enemyType);

        imgTop.fillAmount = monsterHp / firstBarHp;
        imgMiddle.fillAmount = imgTop.fillAmount;
        // A zero hit redraws every image for the copied HP without raising the combo count or
        // showing a damage number.
        GetHurt(0);

        // Enemy types not listed keep whatever head sprite was shown last.
        switch (enemyType)
        {
            case EnemyType.QiJieLa:
                imgHead.sprite = gamePanel.spMonst[0];
                break;
            case EnemyType.GeErZanBoss:
                imgHead.sprite = gamePanel.spMonst[1];
                break;
            case EnemyType.BeiLiYa:
                imgHead.sprite = gamePanel.spMonst[2];
                break;
            case EnemyType.BaErTang:
                imgHead.sprite = gamePanel.spMonst[3];
                break;
            case EnemyType.DiSiMeng:
                imgHead.sprite = gamePanel.spMonst[4];
                break;
            case EnemyType.GuiLianGuiBoss:
                imgHead.sprite = gamePanel.spMonst[5];
                break;
            case EnemyType.LandCloseEnemyBoss:
                imgHead.sprite = gamePanel.spMonst[6];
                break;
        }
    }
    /// <summary>
    /// A negative hurt is a heal and goes to AddBlood. All fill maths below uses monsterHp before
    /// the hit, which is only reduced at the end. imgTop jumps to the new value and imgMiddle
    /// drains toward it.
    /// </summary>
    public void GetHurt(float hurt)
    {
        if (hurt < 0)
        {
            AddBlood(hurt);
            return;
        }

        if (hurt > 0)
        {
            hitTime++;
            gamePanel.damage.SetNum(FixHurt(hurt));
            UpdateCritTime();
        }

        float tempBarHp = 1000;//当前管

        // Bars above the first are counted as ceil((hp - firstBarHp) / 1000); a drop in that count
        // means the hit crossed into a lower bar. Example: firstBarHp 500, hp 2300 gives 2, and a
        // 900 hit leaves 900, which gives 1, so barNum becomes 2.
        if (barNum > 1 && System.Math.Ceiling((monsterHp - firstBarHp) / 1000) > System.Math.Ceiling((monsterHp - firstBarHp - hurt) / 1000))//超出上一管
        {
            isOutBlood = true;
            barNum = (int)System.Math.Ceiling((monsterHp - firstBarHp - hurt) / 1000) + 1;

            // The hit went past every 1000-bar into the first bar.
            if ((int)(monsterHp - firstBarHp - hurt) < 0)
            {
                barNum = 1;
            }
            DisplayBar();

            // The lagging layer restarts full, so it drains from the top of the newly exposed bar.
            imgButtom.fillAmount = 1;
            imgMiddle.fillAmount = 1;

            // Only the topmost bar is sized by lastBarHp; every other upper bar holds 1000.
            tempBarHp = (barNum != lastBarNum) ? 1000 : (float)lastBarHp;

            // Unity refuses to start a coroutine on an inactive object, so when hidden only the
            // instant fill is set.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(SlowReduceBlood(barNum != 1 ? (monsterHp - firstBarHp - hurt) % 1000 / tempBarHp : (monsterHp - hurt) / firstBarHp));
            }
  
            if ((monsterHp - firstBarHp - hurt) % 1000 == 0)
            {
                print(0);
            }
            imgTop.fillAmount = barNum != 1 ? (monsterHp - firstBarHp - hurt) % 1000 / tempBarHp : (monsterHp - hurt) / firstBarHp;
            // An exact multiple of 1000 leaves a remainder of 0, but it means the bar is full, not
            // empty.
            if (barNum != 1 && (monsterHp - firstBarHp - hurt) % 1000 == 0)
            {
                imgTop.fillAmount = 1;
            }
        }
        else if (barNum == 1)
        {
            imgMiddle.fillAmount = imgTop.fillAmount;
            imgTop.fillAmount = (monsterHp - hurt) / firstBarHp;
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(SlowReduceBlood((monsterHp - hurt) / firstBarHp));
            }

            DisplayBar();
        }
        else
        {
            imgButtom.fillAmount = 1;

            tempBarHp = (barNum != lastBarNum) ? 1000 : (float)lastBarHp;

            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(SlowReduceBlood((monsterHp - hurt - firstBarHp) % 1000 / tempBarHp));
            }
            
            imgTop.fillAmount = (monsterHp - hurt - firstBarHp) % 1000 / tempBarHp;
            if ((monsterHp - hurt - firstBarHp) % 1000 == 0)
            {
                imgTop.fillAmount = 1;
            }
        }

        DisplayBar();
        monsterHp -= hurt;
        UpdateBloodNum(barNum);
    }



    /// <summary>
    /// Called with a negative value, so monsterHp - hurt is the healed HP and the count comparison
    /// is reversed. imgMiddle marks the target at once, and SlowAddBlood raises imgTop toward it.
    /// </summary>
    public void AddBlood(float hurt)
    {
        float tempBarHp = 1000;//当前管

        if (System.Math.Ceiling((monsterHp - firstBarHp) / 1000) < System.Math.Ceiling((monsterHp - firstBarHp - hurt) / 1000))//超出上一管
        {
            isOutBlood = true;
            barNum = (int)System.Math.Ceiling((monsterHp - firstBarHp - hurt) / 1000) + 1;
            DisplayBar();

            imgButtom.fillAmount = 1;

            // Moving up into a higher bar starts its visible fill at empty and lets it grow.
            imgTop.fillAmount = 0;

            tempBarHp = (barNum != lastBarNum) ? 1000 : (float)lastBarHp;

            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(SlowAddBlood(barNum != 1 ? (monsterHp - firstBarHp - hurt) % 1000 / tempBarHp : (monsterHp - hurt) / firstBarHp));
            }
            
            if ((monsterHp - firstBarHp - hurt) % 1000 == 0)
            {
                print(0);
            }
            imgMiddle.fillAmount = (monsterHp - firstBarHp - hurt) % 1000 / tempBarHp;
        }
        else if (barNum == 1)
        {
            imgTop.fillAmount = imgTop.fillAmount;

            imgMiddle.fillAmount = (monsterHp - hurt) / firstBarHp;
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(SlowAddBlood((monsterHp - hurt) / firstBarHp));
            }
        }
        else
        {
            imgButtom.fillAmount = 1;

            imgTop.fillAmount = imgMiddle.fillAmount;

            tempBarHp = (barNum != lastBarNum) ? 1000 : (float)lastBarHp;

            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(SlowAddBlood((monsterHp - hurt - firstBarHp) % 1000 / tempBarHp));
            }
            
            imgMiddle.fillAmount = (monsterHp - hurt - firstBarHp) % 1000 / tempBarHp;
            if ((monsterHp - hurt - firstBarHp) % 1000 == 0)
            {
                imgMiddle.fillAmount = 1;
            }
        }

        DisplayBar();
        monsterHp -= hurt;
        UpdateBloodNum(barNum);
    }

    /// <summary>
    /// Grows imgTop by deltaTime/5 per frame, so a full bar takes about 5 seconds. It then snaps
    /// exactly to end.
    /// </summary>
    private IEnumerator SlowAddBlood(float end)
    {
        imgTop.gameObject.SetActive(true);
        while (imgTop.fillAmount < end)
        {
            imgTop.fillAmount += Time.deltaTime / 5;
            yield return null;
        }
        imgTop.fillAmount = end;
    }

    /// <summary>
    /// Bar 1 hides the bottom layer and uses colour 1. Higher bars cycle through colours 2, 3, 4, 1
    /// by barNum % 4. The bottom layer takes the colour of the bar below, so it reads as the next
    /// bar showing through. Example: barNum 5 has a top of colour 1 over a bottom of colour 4.
    /// </summary>
    public void DisplayBar()
    {
        if (barNum <= 1)
        {
            imgButtom.gameObject.SetActive(false);
            imgTop.color = gamePanel.color[1];
            imgMiddle.color = gamePanel.color[1];
            return;
        }

        switch (barNum % 4)
        {
            case 2:
                imgButtom.color = gamePanel.color[1];
                imgTop.color = gamePanel.color[2];
                imgMiddle.color = gamePanel.color[2];
                break;
            case 3:
                imgButtom.color = gamePanel.color[2];
                imgTop.color = gamePanel.color[3];
                imgMiddle.color = gamePanel.color[3];
                break;
            case 0:
                imgButtom.color = gamePanel.color[3];
                imgTop.color = gamePanel.color[4];
                imgMiddle.color = gamePanel.color[4];
                break;
            case 1:
                imgButtom.color = gamePanel.color[4];
                imgTop.color = gamePanel.color[1];
                imgMiddle.color = gamePanel.color[1];
                break;
        }
    }


    /// <summary>
    /// Shrinks imgMiddle by deltaTime/25 per frame, about 25 seconds for a full bar, so the lost
    /// chunk lingers visibly.
    /// </summary>
    private IEnumerator SlowReduceBlood(float end)
    {
        imgMiddle.gameObject.SetActive(true);
        while (imgMiddle.fillAmount > end)
        {
            imgMiddle.fillAmount -= Time.deltaTime/25;
            yield return null;
        }
        imgMiddle.fillAmount = end;
    }

    /// <summary>
    /// Clamped to two digits. imgBloodNum[0] shows the ones digit and [1] the tens, so 37 sets
    /// index 0 to 7 and index 1 to 3.
    /// </summary>
    private void UpdateBloodNum(int bloodNum)
    {
        if (bloodNum > 99)
        {
            bloodNum = 99;
        }
        else if (bloodNum < 0)
        {
            bloodNum = 0;
        }

        for (int i = 0; i < 2; i++)
        {
            imgBloodNum[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < (int)Mathf.Log10(bloodNum) + 1; i++)
        {
            imgBloodNum[i].gameObject.SetActive(true);

            imgBloodNum[i].overrideSprite = spBlood[bloodNum / (int)Mathf.Pow(10, i) % 10];
        }
    }



    /// <summary>
    /// Capped at 999 hits. Digits are written from the right: for 123, imgNum[2] gets 3 and
    /// imgNum[0] gets 1.
    /// </summary>
    private void UpdateCritTime()
    {
        if (hitTime > 999)
        {
            hitTime = 999;
        }
        for (int i = 0; i < imgNum.Length; i++)
        {
            imgNum[i].gameObject.SetActive(false);
        }
        if (hitTime > 0)
        {
            // Disabling and re-enabling restarts whatever runs on enable of the hit-count object
            // for each new hit.
            objHitNum.gameObject.SetActive(false);
            objHitNum.gameObject.SetActive(true);
        }
        for (int i = 0; i < (int)Mathf.Log10(hitTime) + 1; i++)
        {
            imgNum[(int)Mathf.Log10(hitTime) - i].gameObject.SetActive(true);

            imgNum[(int)Mathf.Log10(hitTime) - i].overrideSprite = spNum[hitTime / (int)Mathf.Pow(10, i) % 10];
        }
    }

    /// <summary>
    /// Turns real damage into a larger display number: a random 100–199 plus a scaled amount. For
    /// example, hurt 30 shows 100–199 + 120 + 100, so 320 to 419. Monster HP still drops by the
    /// real value.
    /// </summary>
    private int FixHurt(float hurt)
    {
        if (hurt < 10)
        {
            return Random.Range(100, 200) + (int)(hurt) * 10;
        }

        if (hurt < 50)
        {
            return Random.Range(100, 200) + (int)(hurt) * 4 + 100;
        }

        if (hurt < 100)
        {
            return Random.Range(100, 200) + (int)(hurt) * 2 + 200;
        }

        if (hurt < 500)
        {
            return Random.Range(100, 200) + (int)(hurt) + 500;
        }
        return Random.Range(100, 200) + (int)(hurt) + 400;
    }
}
