/*
 * Birdon boss: picks attacks and skills by whether gravity acts on it. Under gravity it draws any
 * attack but the last and uses skill 0; airborne it always uses attack 2 and skill 1. isCanSetFly
 * and curGroundDamage are reset in InitData and read by its state behaviours, such as
 * DefenseBirdon sending it to Jump.
 */
using UnityEngine;

/// <summary>
/// 皮剥鸟Boss
/// </summary>
public class BirdonBoss : Enemy 
{
    [System.NonSerialized]
    public bool isCanSetFly;
    [System.NonSerialized]
    public int curGroundDamage;

    protected override void InitData()
    {
        isCanSetFly = false;
        curGroundDamage = 0;
    }

    public override void ChoseNextAttack()
    {
        if (attacks.Length <= 0)
        {
            return;
        }

        if (isGravity)
        {
            // The upper bound is exclusive: with 3 attacks this draws 0 or 1, leaving index 2 to
            // the airborne branch and FlyAttackBirdon.
            CurAttack = Random.Range(0, attacks.Length - 1);
            curAttackCD = attackCD;
            attackRadius = attacks[CurAttack].skillRadius;
        }
        else
        {
            CurAttack = 2;
            curAttackCD = attackCD;
            attackRadius = attacks[CurAttack].skillRadius;
        }
    }

    public override void ChoseNextSkill()
    {
        if (skills.Length <= 0)
        {
            return;
        }

        if (isGravity)
        {
            CurSkill = 0;
        }
        else
        {
            CurSkill = 1;
        }

        // Both cooldown and radius come from the chosen skill's MidSkill.
        curSkillCD = skills[CurSkill].MidSkill.skillCd;
        skillRadius = skills[CurSkill].MidSkill.skillRadius;
    }

    public override bool GetIsCanBeAdsorption()
    {
        return (isBorned && curHp > 0 && curStateType != StateType.Attack
            && curStateType != StateType.Skill
            && IsOnSameBoard(target.curGroundBoard) && !isGuiding);
    }
}
