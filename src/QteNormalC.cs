using UnityEngine;

/// <summary>
/// QTE phase C of a boss: when its clip ends the boss gets up; subclasses choose another state.
/// </summary>
public abstract class QteNormalC : StateMachineBehaviour
{
    protected Enemy target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.QteNormalC)
        {
            return;
        }
        if (stateInfo.normalizedTime >= 1.0f)
        {
            AfterQteC(animator, stateInfo, layerIndex);
        }
    }

    protected virtual void AfterQteC(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        target.ChangeState(Enemy.StateType.WakeUp);
    }
}
