/*
 * Packages what one hit carries from attacker to receiver: knockback force, bound flag, buff, hurt
 * type, crit, damage, buff level, hurt effect and percent-damage settings. The two-argument
 * constructor derives all of them from the attacking RoleBase and one AnimaPoint. The setters
 * change single fields afterwards, and the empty constructor keeps the field defaults.
 */
using UnityEngine;
using LCtrl;
using System;

public class AttackParam
{
    public bool isbounded = false;
    public Vector3 force = Vector3.zero;
    public AttackBuff attackbuff = AttackBuff.None;
    public HurtType hurtType = HurtType.None;

    #region add
    public bool isCrit = false;
    public float damage = 0;
    public bool isSkill = false;
    public bool isAttackDown = false;
    public int buffLevel = 0;
    public HurtEffectType hurtEffectType = HurtEffectType.None;
    public int hurtEffectI = 0;
    public bool isPercentDamage = false;
    public float percentDamage = 0;
    #endregion

    public AttackParam()
    { }

    public AttackParam(RoleBase roleBase ,AnimaPoint damagePoint)
    {
        Vector3 forceAndForward =Vector3.one;
        Vector3 selfForward = roleBase.curTransform.forward;
        // Only a facing exactly along +z or −z is used as is; any other facing, even slightly off
        // axis, falls back to +z, so the horizontal part of the force lies along z in every case.
        if (Mathf.Abs(selfForward.normalized.z) == 1)
        {
            Vector3 tempVec = (roleBase.curTransform.forward);
            forceAndForward = tempVec.normalized;
        }
        else
        {
            forceAndForward= new Vector3(0, 0, 1f);
        }
        // Example: facing −z with damagePoint.force = (0, 3, 5) gives (0, 0, −5) + (0, 3, 0) = (0,
        // 3, −5); the point's x component is never used.
        Vector3 force = forceAndForward * damagePoint.force.z + Vector3.up * damagePoint.force.y;
        bool isCrit =roleBase.GetDamageIsCritical();
        // Crit is rolled once and passed into GetDamage, so the stored isCrit matches the damage
        // figure; on a plain RoleBase these return false and 0.
        float damage = roleBase.GetDamage(damagePoint.AttackArgument, damagePoint.Value,isCrit);
        int buffLevel = roleBase.buffLevel;

        // The integer Range gives 0 to 99, so a rate of 0.3 applies the buff on rolls below 30 (30
        // of 100 values); a rate of 0 never applies it and 1 or more always does.
        AttackBuff attackbuff = UnityEngine.Random.Range(0, 100) < damagePoint.attackBuffRate * 100 ? damagePoint.attackbuff : AttackBuff.None;
        this.isbounded = damagePoint.isBound;
        this.force = force;
        this.attackbuff = attackbuff;
        this.hurtType = damagePoint.hurtType;
        this.isCrit = isCrit;
        this.damage = damage;
        this.isSkill = damagePoint.isSkill;
        // isAttackDown takes its value from the point's isAttackRound field.
        this.isAttackDown = damagePoint.isAttackRound;
        this.buffLevel = buffLevel;
        this.hurtEffectType = damagePoint.hurtEffectType;
        this.hurtEffectI = damagePoint.hurtEffectI;
        this.isPercentDamage = damagePoint.isPercentDamage;
        this.percentDamage = damagePoint.percentDamage;
        
    }



    #region Setter

    public void setBound(bool bebound)
    {
        this.isbounded = bebound;
    }
    
    public void SetForce(Vector3 force)
    {
        this.force = force;
    }

    public void setAttackBuff(AttackBuff attackBuff)
    {
        this.attackbuff = attackBuff;
    }

    public void SetHurtType(HurtType hurtType)
    {
        this.hurtType = hurtType;
    }

    public void SetCrit(bool crit)
    {
        this.isCrit = crit;
    }

    public void SetDamage(float damage)
    {
        this.damage = damage;
    }

    public void SetIsSkill(bool isSkill)
    {
        this.isSkill = isSkill;
    }

    public void SetIsAttackDown(bool isAttackDown)
    {
        this.isAttackDown = isAttackDown;
    }

    public void SetBuffLevel(int buffLevel)
    {
        this.buffLevel = buffLevel;
    }

    public void SetHurtEffectType(HurtEffectType hurtEffectType)
    {
        this.hurtEffectType = hurtEffectType;
    }

    public void SetHurtEffectI(int hurtI)
    {
        this.hurtEffectI = hurtI;
    }

    public void SetIsPercentDamage(bool isPercentDamage)
    {
        this.isPercentDamage = isPercentDamage;
    }

    public void SetPercentDamage(float percentDamage)
    {
        this.percentDamage = percentDamage;
    }
    #endregion
}
