using UnityEngine;

/// <summary>
/// 飞行敌人: flies in a squad of FlyEnemyManager. It flies to the point the manager gives it,
/// joins the ring there, moves in and out with the ring, dives on the hero when the manager
/// attacks, then asks to join again.
/// </summary>
public class FlyEnemy : Enemy
{
    public ManagerData managerData;

    [System.NonSerialized]
    public bool isToPoint;
    [System.NonSerialized]
    public bool isWantToJoin;

    private Vector3 targetPoint;
    private float pointSpeed;
    private bool isFormationMove;
    private float formationMoveSpeed;
    private bool isAttackPre;

    /// <summary>
    /// In the ring and within attackRadius of the target along z.
    /// </summary>
    public bool IsCanAttack
    {
        get
        {
            return isFormation && curHp > 0 && target != null
                && Mathf.Abs(target.curTransform.position.z - curTransform.position.z) <= attackRadius;
        }
    }

    /// <summary>
    /// Joins the squad in the scene, making one when there is none.
    /// </summary>
    public override void SpawnInit(EnemyClass enemyClass)
    {
        isFormation = false;
        isToPoint = false;
        isWantToJoin = false;
        isFormationMove = false;
        isAttackPre = false;
        base.SpawnInit(enemyClass);
        isGravity = false;
        if (FlyEnemyManager.mInstance == null)
        {
            new GameObject("FlyEnemyManager").AddComponent<FlyEnemyManager>();
        }
        FlyEnemyManager.mInstance.SetInit(managerData);
        FlyEnemyManager.mInstance.Register(this);
    }

    protected override void Update()
    {
        base.Update();
        if (isDead)
        {
            return;
        }
        if (isToPoint)
        {
            curTransform.position = Vector3.MoveTowards(curTransform.position, targetPoint, pointSpeed * Time.deltaTime);
            if (Vector3.Distance(curTransform.position, targetPoint) <= 0.05f)
            {
                isToPoint = false;
                if (!isFormation && FlyEnemyManager.mInstance != null)
                {
                    FlyEnemyManager.mInstance.ReFormation(this);
                }
                ChangeState(StateType.Formation);
            }
        }
        else if (isFormationMove && isFormation)
        {
            // A positive speed moves towards the ring's centre, a negative one away from it.
            curTransform.localPosition -= curTransform.localPosition.normalized * formationMoveSpeed * Time.deltaTime;
        }
        if (isAttackPre && IsCanAttack && FlyEnemyManager.mInstance != null)
        {
            isAttackPre = false;
            FlyEnemyManager.mInstance.SetStateType(FlyEnemyManager.StateType.Attack);
        }
        // Back from a dive: the squad forms again with it.
        if (isWantToJoin && curStateType == StateType.Move && FlyEnemyManager.mInstance != null)
        {
            FlyEnemyManager.mInstance.OverFormation();
        }
    }

    /// <summary>
    /// Placed straight on its point of the ring.
    /// </summary>
    public void SetBorn(Vector3 point)
    {
        curTransform.position = point;
        isToPoint = false;
        isFormation = true;
        ChangeState(StateType.Formation);
    }

    /// <summary>
    /// Flies to its point of the ring at walkSpeed.
    /// </summary>
    public void FormationPre(Vector3 point)
    {
        SetToPoint(point, walkSpeed);
    }

    /// <summary>
    /// Already in the ring, it moves to another point of it at speed.
    /// </summary>
    public void ChangeFormation(Vector3 point, float speed)
    {
        SetToPoint(point, speed);
    }

    public void ResetTarget(Vector3 point)
    {
        SetToPoint(point, walkSpeed);
    }

    void SetToPoint(Vector3 point, float speed)
    {
        targetPoint = point;
        pointSpeed = speed;
        isToPoint = true;
    }

    public bool IsCanFormation()
    {
        return isBorned && curHp > 0 && !isGuiding
            && (curStateType == StateType.Move || curStateType == StateType.Formation);
    }

    /// <summary>
    /// Leaves the ring and fights on its own.
    /// </summary>
    public void OverFormation()
    {
        isFormation = false;
        isToPoint = false;
        isFormationMove = false;
        curTransform.SetParent(null, true);
        if (curHp > 0)
        {
            ChangeState(StateType.Move);
        }
    }

    public void SetFormationMove(bool isMove, float speed)
    {
        isFormationMove = isMove;
        formationMoveSpeed = speed;
    }

    public void SetAttackPre(bool isCheck)
    {
        isAttackPre = isCheck;
    }

    /// <summary>
    /// Leaves the ring to dive on the target; when the attack is over it wants to join again.
    /// </summary>
    public void FormationAttack()
    {
        isAttackPre = false;
        OverFormation();
        isWantToJoin = true;
        LookTarget();
        ChangeState(StateType.Attack);
    }

    protected override void SetDead(bool isPlayDead)
    {
        if (!isDead && FlyEnemyManager.mInstance != null)
        {
            FlyEnemyManager.mInstance.UnRegister(this);
        }
        base.SetDead(isPlayDead);
    }
}
