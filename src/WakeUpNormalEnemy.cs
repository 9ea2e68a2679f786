/*
 * Runs on the enemy's get-up animator state: entering caches the Enemy on the animator's parent,
 * and each update, once the clip has played through while the enemy is still in WakeUp, calls
 * AfterWakeUp; subclasses extend StateEnter and AfterWakeUp.
 */
using UnityEngine;

/// <summary>
/// 敌人起身: when the get-up clip ends the enemy walks again, or dies if it has no hp left.
/// </summary>
public abstract class WakeUpNormalEnemy : StateMachineBehaviour
{
    protected Enemy target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
        StateEnter(animator, stateInfo, layerIndex);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            // Retrying through OnStateEnter also runs StateEnter again, and this frame is skipped.
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        // Without this check, AfterWakeUp would change state again on every later frame, since
        // normalizedTime stays at or above 1.
        if (target.curStateType != Enemy.StateType.WakeUp)
        {
            return;
        }
        if (stateInfo.normalizedTime >= 1.0f)
        {
            AfterWakeUp(animator, stateInfo, layerIndex);
        }
    }

    protected virtual void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    protected virtual void AfterWakeUp(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        target.ChangeState(target.curHp <= 0 ? Enemy.StateType.Dead : Enemy.StateType.Move);
    }
}
