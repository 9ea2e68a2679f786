using UnityEngine;

/// <summary>
/// 下轨道敌人: an enemy that drops to the lower track (Down), walks there (DownWalk) and climbs
/// back up (DownUp). While AfterEnemyManager forms up, it joins the line around the hero and
/// uses its skill with the others once all stand in place.
/// </summary>
public class AfterEnemy : Enemy
{
    /// <summary>
    /// On the lower track, a hero closer than this along z makes it climb back up.
    /// </summary>
    public float maxSearchTargetDistance = 3f;
    public GameObject downWalkEffect;
    public GameObject deadEffect;

    [System.NonSerialized]
    public Transform[] doorTFs;
    [System.NonSerialized]
    public MoveMode moveMode;
    [System.NonSerialized]
    public bool isDownState;
    [System.NonSerialized]
    public bool isCollideWall;
    [System.NonSerialized]
    public bool isEscape;
    [System.NonSerialized]
    public Vector3 formationTarget;

    public override void SpawnInit(EnemyClass enemyClass)
    {
        doorTFs = LevelManger.Instance.doorTFs;
        isDownState = false;
        isCollideWall = false;
        isEscape = false;
        isReachTarget = false;
        isFormation = AfterEnemyManager.mInstance != null && AfterEnemyManager.mInstance.isFormation;
        base.SpawnInit(enemyClass);
        if (isFormation)
        {
            AfterEnemyManager.mInstance.Register(this);
        }
    }

    protected override void Update()
    {
        base.Update();
        // Dropping down ends in the walk on the lower track; climbing up ends in the usual chase.
        if (curStateType == StateType.Down && IsClipOver())
        {
            ChangeState(StateType.DownWalk);
        }
        else if (curStateType == StateType.DownUp && IsClipOver())
        {
            isReachTarget = false;
            ChangeState(StateType.Move);
        }
        // The track ends at the level's doors; reaching one counts as hitting the wall.
        isCollideWall = isDownState && doorTFs != null && doorTFs.Length > 1
            && (Mathf.Abs(curTransform.position.z - doorTFs[0].position.z) < 0.5f
            || Mathf.Abs(curTransform.position.z - doorTFs[1].position.z) < 0.5f);
    }

    /// <summary>
    /// A new point from the manager; the enemy walks there again.
    /// </summary>
    public void SetFormationTarget(Vector3 target)
    {
        formationTarget = target;
        isReachTarget = false;
    }

    /// <summary>
    /// Everyone stands in place: the formation ends with the skill.
    /// </summary>
    public void SetSkillAfterFormation()
    {
        isFormation = false;
        if (curHp > 0 && curStateType == StateType.DownWalk)
        {
            LookTarget();
            ChangeState(StateType.Skill);
        }
    }

    public void UnRegister()
    {
        isFormation = false;
        if (AfterEnemyManager.mInstance != null)
        {
            AfterEnemyManager.mInstance.UnRegister(this);
        }
    }

    /// <summary>
    /// Once it has backed off it no longer goes down to rejoin the formation.
    /// </summary>
    public override void SetBack()
    {
        isEscape = true;
        base.SetBack();
    }

    /// <summary>
    /// Dies on the floor without the Dead state: the effect is shown and the body goes at once.
    /// </summary>
    public void SetDeadEffect()
    {
        if (deadEffect != null)
        {
            ResourcePool.Instance.Spawn(deadEffect, curTransform.position, Quaternion.identity);
        }
        SetDead(false);
        Pool.SetRecycleOrDestroy(gameObject);
    }

    protected override void SetDead(bool isPlayDead)
    {
        if (!isDead)
        {
            UnRegister();
            if (AfterEnemyManager.mInstance != null)
            {
                AfterEnemyManager.mInstance.Dead();
            }
        }
        base.SetDead(isPlayDead);
    }
}
