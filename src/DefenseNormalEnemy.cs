/*
 * Finds the Enemy on the animator's parent once, then each frame waits for the block clip's
 * normalized time to reach 1 while the enemy's logical state is still Defense, and calls
 * AfterDefense, which by default sends it back to Move.
 */
using UnityEngine;

/// <summary>
/// 敌人防御: when the block clip ends the enemy walks again; subclasses may counter instead.
/// </summary>
public abstract class DefenseNormalEnemy : StateMachineBehaviour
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
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        // Once the enemy has left Defense, a clip still playing must not send it back to Move.
        if (target.curStateType != Enemy.StateType.Defense)
        {
            return;
        }
        // By default AfterDefense changes curStateType, so the check above stops it from repeating
        // on later frames.
        if (stateInfo.normalizedTime >= 1.0f)
        {
            AfterDefense(animator, stateInfo, layerIndex);
        }
    }

    protected virtual void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    protected virtual void AfterDefense(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        target.ChangeState(Enemy.StateType.Move);
    }
}
