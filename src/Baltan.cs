/*
 * Baltan boss: adds a catch mechanic on top of Boss and tunes its hit reactions. A catch hitbox
 * calls SetCatchPlayer, after which the next ChoseNextAttack forces attack 2 with no cooldown and
 * clears the flag; SkillBaltan makes that call when a skill ends. Weak and anger states lengthen
 * or shorten cooldowns, and weak also refuses skills. The hurt overrides decide when bullets
 * register, when defense is dropped during QTE stages and which hurt animation plays.
 */
using UnityEngine;

/// <summary>
/// 巴尔坦
/// </summary>
public class Baltan : Boss 
{
    /// <summary>
    /// Set by SetCatchPlayer and read by SkillBaltan; not serialized, so it only lives at runtime.
    /// </summary>
    [System.NonSerialized]
    public bool isCatchPlayer;
    public Transform catchPoint;

    protected override void SubInit()
    {
        isCatchPlayer = false;    
    }

    public void SetCatchPlayer()
    {
        isCatchPlayer = true;
    }

    public override void ChoseNextAttack()
    {
        if (attacks.Length <= 0)
        {
            return;
        }

        if (isCatchPlayer)
        {
            CurAttack = 2;
            curAttackCD = 0;
            attackRadius = attacks[CurAttack].skillRadius;
        }
        else
        {
            // The upper bound is exclusive, so the last entry of attacks is never drawn here; with
            // 3 attacks this draws 0 or 1, and index 2 is reached only through the catch branch.
            CurAttack = Random.Range(0, attacks.Length - 1);
            curAttackCD = attackCD;
            attackRadius = attacks[CurAttack].skillRadius;
        }

        // Cleared on every call, so one catch yields exactly one forced attack.
        isCatchPlayer = false;

        // Example with attackCD 4 after a normal pick: weak makes the cooldown 8, anger makes it
        // 2.
        if (isWeak)
        {
            curAttackCD += attackCD;
        }
        else if (isAnger)
        {
            curAttackCD -= attackCD * 0.5f;
        }
    }

    public override void ChoseNextSkill()
    {
        base.ChoseNextSkill();

        if (isAnger)
        {
            // Anger removes half the chosen skill's skillCd from whatever cooldown the base pick
            // set.
            curSkillCD -= skills[CurSkill].MidSkill.skillCd * 0.5f;
        }
    }

    /// <summary>
    /// 弱点中去掉动作2
    /// </summary>
    public override bool SetSkill()
    {
        // While weak, skills are refused by returning false.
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
        // Bullets are ignored before birth, when dead, while defending, after a finished QTE, in
        // QTE C or the QTE A stage, while guiding, and once HP is gone and deadTm has passed.
        if (!isBorned || isDead
            || curStateType == StateType.Defense || isQteOver || curStateType == StateType.QteNormalC
            || isInQteA || isGuiding || (isNoHp && Time.time >= deadTm))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 父状态在Q感应时会弹起来
    /// </summary>
    protected override void GetDefense(AttackParam attackParam)
    {
        // In any QTE stage the defense flag is cleared instead of running the base defense check.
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
        // Attacks, skills and waking up are not interrupted by a hurt animation unless the hit
        // brought HP to 0 or below.
        if (curStateType == StateType.Attack
            || curStateType == StateType.Skill
            || curStateType == StateType.WakeUp)
        {
            if (curHp > 0)
            {
                return false;
            }
        }

        // During a running QTE the hit advances the QTE to stage B instead of playing a hurt
        // animation.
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
        // Reset first so every early return leaves no hurt animation set.
        CurHurtType = HurtType.None;

        // Anger makes the boss ignore hurt animations entirely.
        if (attackParam.hurtType == HurtType.None || isAnger)
        {
            return;
        }

        // Being controlled, adsorbed, or hit during the player's fatal skill re-arms isCanHurt, so
        // these hits always animate.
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
            // isCanHurt is consumed here, so a later hit needs it set again; the hurt timer
            // restarts from SetHurtTime.
            isCanHurt = false;
            curHurtTime = SetHurtTime;
        }

        if (curStateType != StateType.Hurt)
        {
            CurHurtType = attackParam.hurtType;
        }
        else
        {
            // Already hurt and in a fly hurt or off the ground: a plain or fly hit becomes
            // InFlyHurt, any other type replaces the current one.
            if (CurHurtType == HurtType.FlyHurt || !isGround)
            {
                if (attackParam.hurtType == HurtType.None || attackParam.hurtType == HurtType.FlyHurt)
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
        // Can be pulled only when born, alive, not attacking or using a skill, on the same board
        // as its target and not guiding.
        return (isBorned && curHp > 0 && curStateType != StateType.Attack 
            && curStateType != StateType.Skill
            && IsOnSameBoard(target.curGroundBoard) && !isGuiding);
    }
}
