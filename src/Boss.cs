using UnityEngine;

/// <summary>
/// Boss: a hit runs through the hooks below (may it land, does it set anything off, is it
/// blocked, which hurt animation), hurt animations have a cooldown, and the boss takes part in
/// the QTE.
/// </summary>
public abstract class Boss : Enemy
{
    /// <summary>
    /// Seconds before another hit can play a hurt animation.
    /// </summary>
    public float SetHurtTime = 1f;
    /// <summary>
    /// Seconds after its hp runs out during which hits still land.
    /// </summary>
    public float deadDelay = 1f;

    [System.NonSerialized]
    public bool isAnger;
    [System.NonSerialized]
    public bool isWeak;
    [System.NonSerialized]
    public bool isCanHurt;
    [System.NonSerialized]
    public float curHurtTime;
    [System.NonSerialized]
    public bool isDefense;
    [System.NonSerialized]
    public bool isNoHp;
    [System.NonSerialized]
    public float deadTm;
    [System.NonSerialized]
    public bool isInQteA;
    [System.NonSerialized]
    public bool isQteRun;
    [System.NonSerialized]
    public bool isQteOver;

    protected override void InitData()
    {
        isAnger = false;
        isWeak = false;
        isCanHurt = true;
        curHurtTime = 0;
        isDefense = false;
        isNoHp = false;
        isInQteA = false;
        isQteRun = false;
        isQteOver = false;
        SubInit();
    }

    protected virtual void SubInit()
    {
    }

    protected override void Update()
    {
        base.Update();
        if (!isCanHurt)
        {
            curHurtTime -= Time.deltaTime;
            if (curHurtTime <= 0)
            {
                isCanHurt = true;
            }
        }
        // With no hp left, hits still land until deadTm; then the boss dies.
        if (isNoHp && !isDead && Time.time >= deadTm)
        {
            SetDead(curStateType != StateType.Hurt);
        }
        // The QTE counts as over until the boss walks again.
        if (isQteOver && curStateType == StateType.Move)
        {
            isQteOver = false;
        }
        UpdateSub();
    }

    protected virtual void UpdateSub()
    {
    }

    public override void ReceiveAttack(AttackParam attackParam, SpecialAttack specialAttack)
    {
        if (!GetIsCanReceive(attackParam) || !AttackToSet(attackParam))
        {
            return;
        }
        GetDefense(attackParam);
        if (isDefense)
        {
            SetDefense();
            return;
        }
        TakeDamage(attackParam);
        if (GetIsCanSetHurtAnimation(attackParam))
        {
            GetHurtAnimation(attackParam);
            if (CurHurtType != HurtType.None)
            {
                AddForce(attackParam.force);
                ChangeState(StateType.Hurt);
            }
        }
        if (curHp <= 0 && !isNoHp)
        {
            isNoHp = true;
            deadTm = Time.time + deadDelay;
        }
    }

    /// <summary>
    /// 子状态是否可以接受子弹
    /// </summary>
    protected virtual bool GetIsCanReceive(AttackParam attackParam)
    {
        return isBorned && !isDead && curStateType != StateType.Defense && !isGuiding
            && !(isNoHp && Time.time >= deadTm);
    }

    /// <summary>
    /// A hit may set off the boss's own reaction; false ends the hit there.
    /// </summary>
    protected virtual bool AttackToSet(AttackParam attackParam)
    {
        return true;
    }

    /// <summary>
    /// A normal hit from the front while walking is blocked at defenseRate.
    /// </summary>
    protected virtual void GetDefense(AttackParam attackParam)
    {
        isDefense = GetIsDefense(attackParam);
    }

    /// <summary>
    /// Attacks and skills are not cut by a hurt animation unless the hit is lethal.
    /// </summary>
    protected virtual bool GetIsCanSetHurtAnimation(AttackParam attackParam)
    {
        return curHp <= 0 || (curStateType != StateType.Attack && curStateType != StateType.Skill);
    }

    /// <summary>
    /// Sets CurHurtType from the hit, at most once per SetHurtTime.
    /// </summary>
    protected virtual void GetHurtAnimation(AttackParam attackParam)
    {
        CurHurtType = HurtType.None;
        if (attackParam.hurtType == HurtType.None || !isCanHurt)
        {
            return;
        }
        isCanHurt = false;
        curHurtTime = SetHurtTime;
        CurHurtType = attackParam.hurtType;
    }

    public override void SetQte(bool isStart)
    {
        isInQteA = isStart;
        isQteRun = false;
        isQteOver = !isStart;
        base.SetQte(isStart);
    }

    /// <summary>
    /// Going up with the player starts the run phase.
    /// </summary>
    public override void QteMove(bool isMoveToSky)
    {
        isInQteA = false;
        isQteRun = isMoveToSky;
        base.QteMove(isMoveToSky);
    }

    /// <summary>
    /// A hit during the QTE run moves the boss to phase B.
    /// </summary>
    public void SetQteB()
    {
        isQteRun = false;
        ChangeState(StateType.QteNormalB);
    }
}
