/*
 * Decides what Birdon does when its defense state ends: at 0 HP it goes to Dead, a pending fly
 * goes to Jump, and otherwise two rolls may start an attack or a skill before it falls back to the
 * base behaviour.
 */
using UnityEngine;

/// <summary>
/// 防卫结束
/// </summary>
public class DefenseBirdon : DefenseNormalEnemy
{
    private BirdonBoss birdon;

    /// <summary>
    /// Chance from 0 to 1 of acting after defense; a 0..99 roll with &lt;= means 0.5 passes 51 of
    /// 100.
    /// </summary>
    public float setAttackOrSkillRate = 0.5f;
    /// <summary>
    /// Given a pass, the chance of an attack rather than a skill.
    /// </summary>
    public float setAttackRate = 0.5f;

    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (birdon == null)
        {
            birdon = animator.transform.parent.GetComponent<BirdonBoss>();
        }
    }

    protected override void AfterDefense(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (birdon.curHp <= 0)
        {
            birdon.ChangeState(Enemy.StateType.Dead);
            return;
        }

        if (birdon.isCanSetFly)
        {
            birdon.ChangeState(Enemy.StateType.Jump);
        }
        else
        {
            //较率进攻还是技能
            int random = Random.Range(0, 100);

            if (random <= setAttackOrSkillRate * 100)
            {
                //进攻还是技能
                int random2 = Random.Range(0, 100);

                if (random2 <= setAttackRate * 100)
                {
                    // An empty attack or skill array falls back to the base behaviour, so no state
                    // is entered with nothing to use.
                    if (birdon.attacks.Length > 0)
                    {
                        birdon.ChangeState(Enemy.StateType.Attack);
                    }
                    else
                    {
                        base.AfterDefense(animator, stateInfo, layerIndex);
                    }
                }
                else
                {
                    if (birdon.skills.Length > 0)
                    {
                        birdon.ChangeState(Enemy.StateType.Skill);
                    }
                    else
                    {
                        base.AfterDefense(animator, stateInfo, layerIndex);
                    }
                }
            }
            else
            {
                base.AfterDefense(animator, stateInfo, layerIndex);
            }
        }
    }
}
