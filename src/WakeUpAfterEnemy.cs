/*
 * Decides an AfterEnemy's next state after waking up: Dead at 0 HP, Down for a formation member
 * that is neither escaping nor afraid, and SetBack otherwise. StateEnter only caches the
 * AfterEnemy component from the animator's parent.
 */
using UnityEngine;

/// <summary>
/// 状态机唤醒
/// </summary>
public class WakeUpAfterEnemy : WakeUpNormalEnemy
{
    private AfterEnemy afterEnemy;

    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {       
        if (afterEnemy == null)
        {
            afterEnemy = animator.transform.parent.GetComponent<AfterEnemy>();
        }
    }

    //唤醒后，判断是否是游离状态
    protected override void AfterWakeUp(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target.curHp <= 0)
        {
            target.ChangeState(Enemy.StateType.Dead);
        }
        else if (afterEnemy.isFormation && !afterEnemy.isEscape && !afterEnemy.isFear)
        {
            afterEnemy.ChangeState(Enemy.StateType.Down);
        }
        else
        {
            target.SetBack();
        }
    }
}
