/*
 * Belial boss: on top of Boss it adds a violent phase, entered once HP falls below half, and a
 * back-jump dodge. When hit with the target in front, outside attacks and skills, AttackToSet may
 * push it backward into BackJump instead of taking the hit. BackJumpBelial then sets
 * isBackJumpSuccess so ChoseNextSkill forces skill 1. Violence changes which skills are drawn here
 * and how AttackBelial chains combos, and the hurt overrides also ignore bullets during BackJump.
 */
using UnityEngine;

/// <summary>
/// 巴尔德兰
/// </summary>
public class Belial : Boss
{
    /// <summary>
    /// Chance from 0 to 1 of a back jump on a qualifying hit, compared against a 0..99 roll.
    /// </summary>
    [Range(0, 1)]
    public float backJumpRate;

    [System.NonSerialized]
    public bool isBackJumpSuccess;

    /// <summary>
    /// Only z (push opposite the facing) and y (upward push) are used.
    /// </summary>
    public Vector3 backJumpForce;

    /// <summary>
    /// Once set it stays true; only SubInit resets it.
    /// </summary>
    [System.NonSerialized]
    public bool isViolent;

    protected override void SubInit()
    {
        isBackJumpSuccess = false;
        isViolent = false;
    }

    protected override void UpdateSub()
    {
        if (!isViolent)
        {
            // Example: with HP 1000 the boss turns violent once curHp is below 500.
            if (curHp < HP * 0.5f)
            {
                isViolent = true;
            }
        }
    }

    /// <summary>
    /// 选择攻击
    /// </summary>
    public override void ChoseNextAttack()
    {
        if (attacks.Length <= 0)
        {
            return;
        }

        // Draws attack 0 or 1 only; attacks 2 to 4 are reached through AttackBelial combos.
        CurAttack = Random.Range(0, 2);
        curAttackCD = attackCD;
        attackRadius = attacks[CurAttack].skillRadius;

        if (isWeak)
        {
            curAttackCD += attackCD;
        }
        else if (isAnger)
        {
            curAttackCD -= attackCD * 0.5f;
        }
    }

    /// <summary>
    /// 选择技能
    /// </summary>
    public override void ChoseNextSkill()
    {
        if (skills.Length <= 0)
        {
            return;
        }

        // A finished back jump always leads to skill 1 with no cooldown.
        if (isBackJumpSuccess)
        {
            CurSkill = 1;
            curSkillCD = 0;
            skillRadius = skills[CurSkill].MidSkill.skillRadius;
        }
        else
        {
            // Calm draws skill 0 or 1; violent draws from index 2 to the last skill, so the
            // violent branch needs at least 3 skills.
            if (!isViolent)
            {
                CurSkill = Random.Range(0, 2);
            }
            else
            {
                CurSkill = Random.Range(2, skills.Length);
            }

            curSkillCD = skills[CurSkill].MidSkill.skillCd;
            skillRadius = skills[CurSkill].MidSkill.skillRadius;
        }

        // Cleared so the forced skill happens once per back jump.
        isBackJumpSuccess = false;

        if (isAnger)
        {
            curSkillCD -= skills[CurSkill].MidSkill.skillCd * 0.5f;
        }
    }

    /// <summary>
    /// 弱点中去掉蔑视
    /// </summary>
    public override bool SetSkill()
    {
        if (isWeak)
        {
            return false;
        }

        return base.SetSkill();
    }

    /// <summary>
    /// 子状态是否可以接受子弹
    /// </summary>
    protected override bool GetIsCanReceive(AttackParam attackParam)
    {
        // Besides the usual exclusions (unborn, dead, defending, QTE over, QTE C, QTE A, guiding,
        // past deadTm with no HP), BackJump ignores bullets so the dodge cannot be hit.
        if (!isBorned || isDead || curStateType == StateType.Defense || curStateType == StateType.BackJump 
            || isQteOver || curStateType == StateType.QteNormalC
            || isInQteA || isGuiding || (isNoHp && Time.time >= deadTm))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 判断是否后退后跳
    /// </summary>
    protected override bool AttackToSet(AttackParam attackParam)
    {
        // The angle is taken between the z-only offset to the target and forward, so under 90
        // means the target is in front. It also needs no attack, skill, control or adsorption, and
        // gravity on, and a 0..99 roll at or below backJumpRate*100; a rate of 0.3 passes rolls 0
        // to 30.
        if (Vector3.Angle(new Vector3(0, 0, target.curTransform.position.z - curTransform.position.z), curTransform.forward) < 90.0f
            && curStateType != StateType.Attack && curStateType != StateType.Skill
            && Random.Range(0, 100) <= backJumpRate * 100 && isGravity
            && curStateType != StateType.Controlled && !isAdsorptionState)
        {
            // Example: backJumpForce (0,5,8) while facing +z gives force (0,5,-8).
            Vector3 force = (- curTransform.forward.normalized * backJumpForce.z)
                + (Vector3.up * backJumpForce.y);
            AddForce(force);
            ChangeStateOut(StateType.BackJump);

            // Returns false after dodging and true otherwise.
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// 父状态在Q感应时会弹起来
    /// </summary>
    protected override void GetDefense(AttackParam attackParam)
    {
        if (curStateType == StateType.QteNormalA
            || curStateType == StateType.QteNormalB
            || curStateType == StateType.QteNormalC)
        {
            isDefense = false;
        }
        else
        {
            base.GetDefense(attackParam);
        }
    }

    /// <summary>
    /// 子状态可以设置受击动画
    /// </summary>
    protected override bool GetIsCanSetHurtAnimation(AttackParam attackParam)
    {
        // Attacks, skills and waking up keep playing unless the hit brought HP to 0 or below, and
        // a running QTE moves to stage B instead.
        if (curStateType == StateType.Attack
            || curStateType == StateType.Skill
            || curStateType == StateType.WakeUp)
        {
            if (curHp > 0)
            {
                return false;
            }
        }

        if (isQteRun)
        {
            SetQteB();
            return false;
        }

        return true;
    }

    /// <summary>
    /// 子状态被攻击后受击动画
    /// </summary>
    protected override void GetHurtAnimation(AttackParam attackParam)
    {
        // Reset first so every early return leaves no hurt animation; anger then skips hurt
        // animations entirely.
        CurHurtType = HurtType.None;

        if (attackParam.hurtType == HurtType.None || isAnger)
        {
            return;
        }

        // Control, adsorption or the player's fatal skill re-arm isCanHurt so these hits always
        // animate.
        if (curStateType == StateType.Controlled
            || curStateType == StateType.Adsorption
            || Player.Instance.stateType == PlayerStateType.FatalSkill)
        {
            if (attackParam.hurtType != HurtType.None)
            {
                isCanHurt = true;
            }
        }

        if (!isCanHurt)
        {
            return;
        }
        else
        {
            isCanHurt = false;
            curHurtTime = SetHurtTime;
        }

        if (curStateType != StateType.Hurt)
        {
            CurHurtType = attackParam.hurtType;
        }
        else
        {
            // Already hurt and flying or off the ground: a plain or fly hit becomes InFlyHurt,
            // other types replace it.
            if (CurHurtType == HurtType.FlyHurt || !isGround)
            {
                if (attackParam.hurtType == HurtType.None
                    || attackParam.hurtType == HurtType.FlyHurt)
                {
                    CurHurtType = HurtType.InFlyHurt;
                }
                else
                {
                    CurHurtType = attackParam.hurtType;
                }
            }
            else
            {
                CurHurtType = attackParam.hurtType;
            }
        }
    }

    /// <summary>
    /// 是否可以被吸附
    /// </summary>
    public override bool GetIsCanBeAdsorption()
    {
        // Pullable only when born, alive, not attacking or casting, on its target's board and not
        // guiding.
        return (isBorned && curHp > 0 && curStateType != StateType.Attack 
            && curStateType != StateType.Skill
            && IsOnSameBoard(target.curGroundBoard) && !isGuiding);
    }
}
