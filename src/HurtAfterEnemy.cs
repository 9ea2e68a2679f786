/*
 * Chooses where an AfterEnemy goes when its hurt state ends, deciding nothing while it is off the
 * ground. Caught, fly and rot hurts lead to the death effect at 0 HP or to WakeUp. Other hurts
 * lead to Dead, back to Down for formation members, or SetBack.
 */
using UnityEngine;

/// <summary>
/// 下轨道受击
/// </summary>
public class HurtAfterEnemy : HurtNormalEnemy
{
    private AfterEnemy afterEnemy;

    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (afterEnemy == null)
            afterEnemy = animator.transform.parent.GetComponent<AfterEnemy>();
    }

    protected override void AfterHurt(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!afterEnemy.isGround)
        {
            return;
        }

        if (afterEnemy.CurHurtType == HurtType.FatalCatchedHurt || 
            afterEnemy.CurHurtType == HurtType.SkillCatchedHurt || 
            afterEnemy.CurHurtType == HurtType.FlyHurt || 
            afterEnemy.CurHurtType == HurtType.RotHurt)
        {            
            // After a knockdown, 0 HP plays the death effect directly instead of entering Dead.
            if (afterEnemy.curHp <= 0)
            {
                afterEnemy.SetDeadEffect();
            }
            else
            {
                afterEnemy.ChangeState(Enemy.StateType.WakeUp);
            }
        }
        else
        {
            if (afterEnemy.curHp <= 0)
            {
                afterEnemy.ChangeState(Enemy.StateType.Dead);
            }
            else if (afterEnemy.isFormation)
            {
                afterEnemy.ChangeState(Enemy.StateType.Down);
            }
            else
            {
                afterEnemy.SetBack();
            }
        }
    }
}
