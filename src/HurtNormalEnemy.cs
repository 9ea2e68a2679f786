using UnityEngine;

/// <summary>
/// 敌人受击: the enemy is carried by the hit's push; from the end of the clip AfterHurt runs each
/// frame until it has moved the enemy on (dead, up from the floor, or walking).
/// </summary>
public abstract class HurtNormalEnemy : StateMachineBehaviour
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
        if (target.curStateType != Enemy.StateType.Hurt)
        {
            return;
        }
        target.DoForceMove();
        if (stateInfo.normalizedTime >= 1.0f)
        {
            AfterHurt(animator, stateInfo, layerIndex);
        }
    }

    protected virtual void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    /// <summary>
    /// Hurts that throw the enemy down end on the floor, so it gets up first.
    /// </summary>
    protected virtual void AfterHurt(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target.curHp <= 0)
        {
            target.ChangeState(Enemy.StateType.Dead);
        }
        else if (target.CurHurtType == HurtType.FlyHurt || target.CurHurtType == HurtType.InFlyHurt
            || target.CurHurtType == HurtType.RotHurt || target.CurHurtType == HurtType.FatalCatchedHurt
            || target.CurHurtType == HurtType.SkillCatchedHurt)
        {
            target.ChangeState(Enemy.StateType.WakeUp);
        }
        else
        {
            target.ChangeState(Enemy.StateType.Move);
        }
    }
}
