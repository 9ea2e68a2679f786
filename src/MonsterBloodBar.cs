/*
 * Drives a boss health bar split into 1000-HP segments drawn with three stacked images. The top
 * image is the current segment's fill, the middle trails behind it as a slowly moving layer, and
 * the bottom shows the next segment's color. GetHurt handles damage and forwards negative values
 * to AddBlood for healing. Each update recolors through DisplayBar, mirrors the change to qmbb
 * when it is active, and shows the remaining segment count as digit sprites.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MonsterBloodBar : MonoBehaviour
{
    public GamePanel gamePanel;
    public QteMonsterBloodBar qmbb;
    public Image imgButtom;
    public Image imgMiddle;
    public Image imgTop;
    public Image[] imgBloodNum;
    public Sprite[] spBlood;

    private float monsterHp;
    /// <summary>
    /// barNum is the number of segments left. lastBarNum keeps the count from Init. firstBarHp is
    /// the size of the final segment, the one shown when barNum is 1. lastBarHp is the size of the
    /// initial top segment.
    /// </summary>
    private int barNum; //条数
    private int lastBarNum; //末条数
    private float firstBarHp;
    private float lastBarHp;

    /// <summary>
    /// Set when damage or healing crosses a segment boundary; it is read only through GetBlood.
    /// </summary>
    private bool isOutBlood;
    private EnemyType enemyType;
    void Start()
    {
        isOutBlood = false;
    }
    /// <summary>
    /// Splits the total HP, picks the portrait, colors the bar and then calls GetHurt(0), which
    /// draws the starting fill without changing HP.
    /// </summary>
    public void Init(float monsterHp, EnemyType enemyType)
    {
        imgButtom.gameObject.SetActive(true);
        imgMiddle.gameObject.SetActive(true);
        imgTop.gameObject.SetActive(true);
        this.monsterHp = monsterHp;
        this.enemyType = enemyType;
        // With 2500 HP there are 2 full segments, and the 500 remainder is over 333, so it becomes
        // its own top segment (lastBarHp 500, barNum 3). With 2200 HP, the 200 remainder is folded
        // into the final segment (firstBarHp 1200, barNum 2).
        barNum = (int)monsterHp / 1000;
        if (monsterHp % 1000 > 333)
        {
            firstBarHp = 1000;
            lastBarHp = monsterHp % 1000;
            barNum++;
        }
        else
        {
            firstBarHp = monsterHp % 1000 + 1000;
            lastBarHp = 1000;
        }
        switch (enemyType)
        {
            case EnemyType.QiJieLa:
                gamePanel.imgMonst.sprite = gamePanel.spMonst[0];
                break;
            case EnemyType.GeErZanBoss:
                gamePanel.imgMonst.sprite = gamePanel.spMonst[1];
                break;
            case EnemyType.BeiLiYa:
                gamePanel.imgMonst.sprite = gamePanel.spMonst[2];
                break;
            case EnemyType.BaErTang:
                gamePanel.imgMonst.sprite = gamePanel.spMonst[3];
                break;
            case EnemyType.DiSiMeng:
                gamePanel.imgMonst.sprite = gamePanel.spMonst[4];
                break;
            case EnemyType.GuiLianGui:
                gamePanel.imgMonst.sprite = gamePanel.spMonst[5];
                break;
            case EnemyType.LandCloseEnemyBoss:
                gamePanel.imgMonst.sprite = gamePanel.spMonst[6];
                break;
        }

        lastBarNum = barNum;
        DisplayBar();
        //boss出现-显示boss出现条
        GetHurt(0);
    }
    public void GetHurt(float hurt)
    {
        // The call is forwarded before the sign check, so heals reach qmbb as well.
        if (qmbb.gameObject.activeInHierarchy)
            qmbb.GetHurt(hurt);
        if (hurt < 0)
        {
            AddBlood(hurt);
            return;
        }
        float nowBarhp = 1000;

        // The number of segments above the final one is ceil((hp - firstBarHp)/1000), taken before
        // and after the hit. For example, 2500 HP hit for 600 gives ceil(1.5)=2 against
        // ceil(0.9)=1, so barNum becomes 2 and the top fill is 900 % 1000 / 1000 = 0.9.
        if (barNum > 1 && Mathf.Ceil((monsterHp - firstBarHp) / 1000) != Mathf.Ceil((monsterHp - firstBarHp - hurt) / 1000))
        {
            isOutBlood = true;
            barNum = Mathf.CeilToInt((monsterHp - firstBarHp - hurt) / 1000) + 1;

            // Damage that reaches into the final segment forces barNum to 1, where fills are
            // measured against firstBarHp.
            if (monsterHp - firstBarHp - hurt < 0)
            {
                barNum = 1;
            }

            DisplayBar();

            imgButtom.fillAmount = 1;
            imgMiddle.fillAmount = 1;
            // The partial top segment's size applies only while barNum still equals its Init
            // value; any other segment is a full 1000.
            nowBarhp = (barNum != lastBarNum) ? 1000 : lastBarHp;
            // StartCoroutine cannot run on an inactive object, so the fill is also set directly
            // below.
            if (this.gameObject.activeInHierarchy)
                StartCoroutine(SlowReduceBlood(barNum != 1 ? (monsterHp - firstBarHp - hurt) % 1000 / nowBarhp : (monsterHp - hurt) / firstBarHp));
            if ((monsterHp - firstBarHp - hurt) % 1000 == 0)
            {
                print(0);
            }
            imgTop.fillAmount = barNum != 1 ? (monsterHp - firstBarHp - hurt) % 1000 / nowBarhp : (monsterHp - hurt) / firstBarHp;
        }
        else if (barNum == 1)
        {
            // The middle copies the old top fill before the top drops, so the coroutine drains it
            // from there as a trailing strip.
            imgMiddle.fillAmount = imgTop.fillAmount;
            imgTop.fillAmount = (monsterHp - hurt) / firstBarHp;
            if (this.gameObject.activeInHierarchy)
                StartCoroutine(SlowReduceBlood((monsterHp - hurt) / firstBarHp));
            DisplayBar();
        }
        else
        {
            imgButtom.fillAmount = 1;
            imgMiddle.fillAmount = imgTop.fillAmount;
            nowBarhp = (barNum != lastBarNum) ? 1000 : lastBarHp;
            if (this.gameObject.activeInHierarchy)
                StartCoroutine(SlowReduceBlood((monsterHp - hurt - firstBarHp) % 1000 / nowBarhp));
            imgTop.fillAmount = (monsterHp - hurt - firstBarHp) % 1000 / nowBarhp;
            // An exact multiple of 1000 leaves a zero remainder, which is shown as a full segment.
            if ((monsterHp - hurt - firstBarHp) % 1000 == 0)
            {
                imgTop.fillAmount = 1;
            }
        }
        // HP changes only after every fill has been computed from the old value.
        monsterHp -= hurt;
        UpdateBloodNum(barNum);
        return;
    }
    public void AddBlood(float hurt)
    {
        float nowBarhp = 1000;
        // Healing arrives as a negative hurt, so hp - hurt grows; the test checks whether the
        // segment count rose.
        if (Mathf.Ceil((monsterHp - firstBarHp) / 1000) < Mathf.Ceil((monsterHp - firstBarHp - hurt) / 1000))
        {
            isOutBlood = true;
            barNum = Mathf.CeilToInt((monsterHp - firstBarHp - hurt) / 1000) + 1;
            DisplayBar();
            imgButtom.fillAmount = 1;
            // The roles are swapped from damage: the middle jumps to the new fill and the top
            // climbs to it from empty.
            imgTop.fillAmount = 0;
            nowBarhp = (barNum != lastBarNum) ? 1000 : lastBarHp;
            if (this.gameObject.activeInHierarchy)
                StartCoroutine(SlowAddBlood(barNum != 1 ? (monsterHp - firstBarHp - hurt) % 1000 / nowBarhp : (monsterHp - hurt) / firstBarHp));
            if ((monsterHp - firstBarHp - hurt) % 1000 == 0)
            {
                print(0);
            }
            imgMiddle.fillAmount = (monsterHp - firstBarHp - hurt) % 1000 / nowBarhp;
        }
        else if (barNum == 1)
        {
            imgTop.fillAmount = imgTop.fillAmount;
            imgMiddle.fillAmount = (monsterHp - hurt) / firstBarHp;
            if (this.gameObject.activeInHierarchy)
                StartCoroutine(SlowAddBlood((monsterHp - hurt) / firstBarHp));
            DisplayBar();
        }
        else
        {
            imgButtom.fillAmount = 1;
            imgTop.fillAmount = imgMiddle.fillAmount;
            nowBarhp = (barNum != lastBarNum) ? 1000 : lastBarHp;
            if (this.gameObject.activeInHierarchy)
                StartCoroutine(SlowAddBlood((monsterHp - hurt - firstBarHp) % 1000 / nowBarhp));
            imgMiddle.fillAmount = (monsterHp - hurt - firstBarHp) % 1000 / nowBarhp;
            if ((monsterHp - hurt - firstBarHp) % 1000 == 0)
            {
                imgMiddle.fillAmount = 1;
            }
        }
        monsterHp -= hurt;
        UpdateBloodNum(barNum);
        return;
    }
    /// <summary>
    /// Colors cycle with period 4 over color[1..4], and the bottom takes the next lower segment's
    /// color; barNum 3 puts color[3] on top over color[2], which is barNum 2's top color.
    /// </summary>
    public void DisplayBar()
    {
        if (barNum <= 1)
        {
            imgButtom.gameObject.SetActive(false);
            imgTop.color = gamePanel.color[1];
            imgMiddle.color = gamePanel.color[1];
        }
        else
        {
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
    }
    IEnumerator SlowReduceBlood(float end)
    {
        imgMiddle.gameObject.SetActive(true);
        while (imgMiddle.fillAmount > end)
        {
            // One full bar drains per three seconds; the final assignment snaps to end because the
            // last step can overshoot.
            imgMiddle.fillAmount -= Time.deltaTime / 3;
            yield return null;
        }
        imgMiddle.fillAmount = end;
    }

    IEnumerator SlowAddBlood(float end)
    {
        imgTop.gameObject.SetActive(true);


        while (imgTop.fillAmount < end)
        {
            // Rises at the same three-seconds-per-bar rate, then snaps to end.
            imgTop.fillAmount += Time.deltaTime / 3;
            yield return null;
        }
        imgTop.fillAmount = end;
    }
    /// <summary>
    /// Clamped to 0..999 and split into digits with leading zeros hidden: 42 hides the hundreds
    /// image, and 0 hides all three.
    /// </summary>
    void UpdateBloodNum(int bloodNum)
    {
        if (bloodNum > 999)
        {
            bloodNum = 999;
        }
        else if (bloodNum < 0)
        {
            bloodNum = 0;
        }
        int x = bloodNum / 100;//百位
        int y = bloodNum % 100 / 10;//十位
        int z = bloodNum % 100 % 10;//个位
        imgBloodNum[0].gameObject.SetActive(x > 0);
        imgBloodNum[0].overrideSprite = spBlood[x];
        imgBloodNum[1].gameObject.SetActive(x > 0 || y > 0);
        imgBloodNum[1].overrideSprite = spBlood[y];
        imgBloodNum[2].gameObject.SetActive(x > 0 || y > 0 || z > 0);
        imgBloodNum[2].overrideSprite = spBlood[z];

    }
    /// <summary>
    /// Copies all seven state fields out unchanged.
    /// </summary>
    public void GetBlood(out float monsterHp, out int barNum, out int lastBarNum, out float firstBarHp, out float lastBarHp, out bool isOutBlood, out EnemyType enemyType)
    {
        monsterHp = this.monsterHp;
        barNum = this.barNum;
        lastBarNum = this.lastBarNum;
        firstBarHp = this.firstBarHp;
        lastBarHp = this.lastBarHp;
        isOutBlood = this.isOutBlood;
        enemyType = this.enemyType;
    }
}
