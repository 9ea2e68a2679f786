/*
 * Lays out a group of enemies in a line along z around the player, then fires their follow-up
 * skill once they hold it. Enemies join through Register. Update starts only when the registered
 * count equals the expected count, which SetEnemyCount sets and Dead lowers. Every half second, if
 * the player has moved more than 1 unit in z, enemies and freshly built slots are both sorted by z
 * and paired in order. Otherwise CheckToSkill runs and ends the formation once every enemy reports
 * reaching its slot.
 */
using UnityEngine;
using UnityEngine.Rendering;
using System.Collections.Generic;

public class AfterEnemyManager : MonoBehaviour
{
    public static AfterEnemyManager mInstance;

    List<AfterEnemy> afterEnemys;
    List<Vector3> targetPoints;

    /// <summary>
    /// Expected group size; the think loop starts when afterEnemys.Count reaches it.
    /// </summary>
    int enemyCount;
    bool isSet;
    /// <summary>
    /// Player position at the last layout. Because it starts at zero, a player within 1 unit of z =
    /// 0 goes straight to CheckToSkill on the first tick.
    /// </summary>
    Vector3 lastPlayerPos = Vector3.zero;

    float thinkCD;
    bool isCanThink;
    public bool isFormation;

    void Awake()
    {
        mInstance = this;
        afterEnemys = new List<AfterEnemy>();
        targetPoints = new List<Vector3>();
        lastPlayerPos = Vector3.zero;
        // The first tick comes after 0.1 s; later ticks come every 0.5 s.
        thinkCD = 0.1f;
        isCanThink = false;
        isFormation = true;
    }
	
	void Update ()
    {
        if (!isCanThink || afterEnemys.Count <= 0 || !isFormation)
            return;

        thinkCD -= Time.deltaTime;
        if(thinkCD <= 0)
        {
            thinkCD = 0.5f;
            // A z move of at most 1 unit either way counts as standing still, so there is no new
            // layout, only the skill check.
            if (Player.Instance.curTransform.position.z - lastPlayerPos.z <= 1f
                && Player.Instance.curTransform.position.z - lastPlayerPos.z >= -1f)
            {
                CheckToSkill();
                return;
            }
            else
                lastPlayerPos = Player.Instance.curTransform.position;
            // Both lists end up in ascending z, so the i-th enemy from the low end takes the i-th
            // slot and paths don't cross. targetPoints always holds exactly afterEnemys.Count
            // entries.
            SortEnemy();
            GetTargetPoints(afterEnemys.Count);
            for (int i = 0; i < afterEnemys.Count; i++)
            {
                afterEnemys[i].SetFormationTarget(targetPoints[i]);
            }
        }
    }

    public void SetEnemyCount(int count)
    {
        // Only the first call counts.
        if (isSet)
            return;
        isSet = true;
        enemyCount = count; 
    }

    void GetTargetPoints(int count)
    {
        if (count <= 0) return;
        GetSymmetryPoints(count);
        CorrectAndSort();
    }

    void GetSymmetryPoints(int count)
    {
        targetPoints.Clear(); // 也可以使用缓存 只不过每次 for进去set

        int BilateralC;
        // Example: count 5 gives 2 on the smaller side and 3 on the other; count 1 puts the single
        // enemy on the larger side.
        if (count == 1) BilateralC = 0;
        else BilateralC = count / 2; // 双侧怪数量取少的一侧
        int NormalC = count - BilateralC; // 另一侧的怪数量
        Vector3 initPos = Player.Instance.curTransform.position;
        Vector3 createPos = initPos;

        // With zero rotation the larger group takes the lower-z side, otherwise the higher-z side.
        // Slots sit 1 unit apart, starting 1 unit from the player.
        if (Player.Instance.curTransform.eulerAngles == Vector3.zero)
        {
            //left
            for (int i = NormalC; i > 0; i--)
            {
                createPos.z = initPos.z - i;
                targetPoints.Add(createPos);
            }
            //right
            for (int i = 0; i < BilateralC; i++)
            {
                createPos.z = initPos.z + (i + 1);
                targetPoints.Add(createPos);
            }
        }
        else
        {
            // left
            for (int i = BilateralC; i > 0; i--)
            {
                createPos.z = initPos.z - i;
                targetPoints.Add(createPos);
            }
            //right
            for (int i = 0; i < NormalC; i++)
            {
                createPos.z = initPos.z + (i + 1);
                targetPoints.Add(createPos);
            }
        }

        // Pushes every slot 2 more units away from the player. Example: count 3, zero rotation,
        // player z 10 gives 8, 9, 11, which become 6, 7, 13.
        for (int i = 0; i < targetPoints.Count; i++)
        {
            Vector3 point = targetPoints[i];
            if (point.z > Player.Instance.curTransform.position.z)
                targetPoints[i] = new Vector3(targetPoints[i].x, targetPoints[i].y, targetPoints[i].z + 2f);
            else
                targetPoints[i] = new Vector3(targetPoints[i].x, targetPoints[i].y, targetPoints[i].z - 2f);
        }
    }

    void CorrectAndSort()
    {
        for (int i = 0; i < targetPoints.Count; i++)
        {
            targetPoints[i] = CorrectPoint(targetPoints[i]);
        }
        // The sort comes after correction because mirroring can move a slot to the other side of
        // the player.
        targetPoints.Sort((Vector3 a, Vector3 b) => a.z.CompareTo(b.z));
    }

    void SortEnemy()
    {
        afterEnemys.Sort((AfterEnemy a, AfterEnemy b) => a.curTransform.position.z.CompareTo(b.curTransform.position.z));
    }

    Vector3 CorrectPoint(Vector3 point)
    {
        Vector3 correctPoint = point;
        // The slot is judged against whichever door is nearer in z. Within 2 units of that door,
        // or past it, the slot is mirrored across the player and shifted 0.5. Example: player 10,
        // slot 6, door0 5, door1 30 gives 2*10-6+0.5 = 14.5.
        if (Mathf.Abs(correctPoint.z - LevelManger.Instance.doorTFs[0].position.z)
            < Mathf.Abs(LevelManger.Instance.doorTFs[1].position.z - correctPoint.z))
        {
            if (correctPoint.z - LevelManger.Instance.doorTFs[0].position.z < 2f)
                correctPoint.z = GetSymmetryPointAboutPlayer(point.z) + 0.5f;
        }
        else
        {
            if (LevelManger.Instance.doorTFs[1].position.z - correctPoint.z < 2f)
                correctPoint.z = GetSymmetryPointAboutPlayer(point.z) - 0.5f;
        }

        return correctPoint;
    }

    public void Register(AfterEnemy afterEnemy)
    {
        // Arrivals after the skill has fired are ignored.
        if (!isFormation)
            return;
        if (!afterEnemys.Contains(afterEnemy))
        {
            afterEnemys.Add(afterEnemy);
            // Thinking starts as soon as registrations catch up with the expected count, e.g. 4 of
            // 4.
            if(!isCanThink && afterEnemys.Count == enemyCount)
            {
                isCanThink = true;
            }
        }
    }

    /// <summary>
    /// Removes the enemy without touching enemyCount or the thinking flag.
    /// </summary>
    public void UnRegister(AfterEnemy afterEnemy)
    {
        if (afterEnemys.Contains(afterEnemy))
        {
            afterEnemys.Remove(afterEnemy);
        }
    }

    /// <summary>
    /// Lets a group start even if a member dies before registering. Example: 3 of 4 registered, one
    /// dies, and 3 now equals 3.
    /// </summary>
    public void Dead()
    {
        enemyCount--;
        if (!isCanThink && afterEnemys.Count == enemyCount)
        {
            isCanThink = true;
        }
    }

    public void CheckToSkill()
    {
        // An empty list passes this check; Update only calls here with enemies present.
        bool isReachPoint = true;
        for (int i = 0; i < afterEnemys.Count; i++)
        {
            if (!afterEnemys[i].isReachTarget)
            {
                isReachPoint = false;
                break;
            }
        }

        if (isReachPoint)
        {
            for (int i = 0; i < afterEnemys.Count; i++)
            {
                afterEnemys[i].SetSkillAfterFormation();
            }
            // Stops Update and Register until isFormation is set true again.
            isFormation = false;
        }
    }
    // 得到关于玩家的对称点
    float GetSymmetryPointAboutPlayer(float pointZ)
    {
        float symmetryPoint = 0;
        // Example: player z 10 and point 6 give 14.
        symmetryPoint = 2 * Player.Instance.curTransform.position.z - pointZ;
        return symmetryPoint;
    }
}
