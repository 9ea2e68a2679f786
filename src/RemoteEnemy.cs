using UnityEngine;

/// <summary>
/// 远程敌人: up to three of them stack on one another under RemoteEnemyManager. The bottom one
/// carries the others on its remoteParent and walks; the upper ones attack from there. A hit while
/// climbing on, or a death, breaks the stack up.
/// </summary>
public class RemoteEnemy : Enemy
{
    public RemoteData remoteData;
    /// <summary>
    /// The point on this enemy where the ones above it stand.
    /// </summary>
    public GameObject remoteParent;

    private int stackIndex;
    private Transform stackParent;
    private bool isFormationPre;

    /// <summary>
    /// Joins the group in the scene, making one when there is none.
    /// </summary>
    public override void SpawnInit(EnemyClass enemyClass)
    {
        isReachTarget = false;
        isFormationPre = false;
        stackIndex = -1;
        stackParent = null;
        base.SpawnInit(enemyClass);
        if (RemoteEnemyManager.mInstance == null)
        {
            new GameObject("RemoteEnemyManager").AddComponent<RemoteEnemyManager>();
        }
        RemoteEnemyManager.mInstance.SetInit(remoteData);
        RemoteEnemyManager.mInstance.Register(this);
    }

    protected override void Update()
    {
        base.Update();
        if (curHp <= 0 || stackIndex <= 0 || isReachTarget || stackParent == null)
        {
            return;
        }
        Vector3 point = stackParent.position + Vector3.up * characterControllerHeight * (stackIndex - 1);
        curTransform.position = Vector3.MoveTowards(curTransform.position, point, walkSpeed * Time.deltaTime);
        if (Vector3.Distance(curTransform.position, point) <= 0.05f)
        {
            isReachTarget = true;
            isGravity = false;
            SetCharacterController(false);
            curTransform.SetParent(stackParent, true);
            ChangeState(StateType.Formation);
        }
    }

    /// <summary>
    /// Lines up at point: the first (index 0) is the bottom, the others climb onto it.
    /// </summary>
    public void SetBorn(Vector3 point, int index)
    {
        stackIndex = index;
        isReachTarget = false;
        if (index == 0)
        {
            curTransform.position = point;
            isReachTarget = true;
        }
        else
        {
            stackParent = RemoteEnemyManager.mInstance.remoteParent.transform;
        }
    }

    /// <summary>
    /// The bottom (index 0) waits for other; any other index climbs onto other's remoteParent.
    /// </summary>
    public void FormationPre(RemoteEnemy other, int index)
    {
        stackIndex = index;
        if (index == 0)
        {
            isReachTarget = true;
            return;
        }
        isReachTarget = false;
        isFormationPre = true;
        stackParent = other.remoteParent.transform;
    }

    public bool IsCanFormation()
    {
        return isBorned && curHp > 0 && curGroundBoard != null && curStateType == StateType.Move;
    }

    /// <summary>
    /// The partner was hit while the stack formed: this one stops climbing too.
    /// </summary>
    public void OverToFormation()
    {
        LeaveStack();
    }

    /// <summary>
    /// The stack breaks up; the member at exceptI stays as it is.
    /// </summary>
    public void ReturnPool(int exceptI)
    {
        if (stackIndex == exceptI)
        {
            return;
        }
        LeaveStack();
    }

    void LeaveStack()
    {
        isFormationPre = false;
        stackIndex = -1;
        stackParent = null;
        isReachTarget = false;
        if (curTransform.parent != null && curTransform.parent.GetComponentInParent<RemoteEnemy>() != null)
        {
            curTransform.SetParent(null, true);
        }
        isGravity = true;
        SetCharacterController(true);
        if (curHp > 0)
        {
            ChangeState(StateType.Move);
        }
    }

    public override void ReceiveAttack(AttackParam attackParam, SpecialAttack specialAttack)
    {
        // Only a climb ordered by FormationPre has a partner to tell.
        if (isFormationPre && !isReachTarget && RemoteEnemyManager.mInstance != null)
        {
            RemoteEnemyManager.mInstance.OverToFormation(this);
            LeaveStack();
        }
        base.ReceiveAttack(attackParam, specialAttack);
    }

    protected override void SetDead(bool isPlayDead)
    {
        if (!isDead && RemoteEnemyManager.mInstance != null)
        {
            RemoteEnemyManager.mInstance.OverFormation(-1);
            RemoteEnemyManager.mInstance.UnRegister(this);
        }
        base.SetDead(isPlayDead);
    }
}
