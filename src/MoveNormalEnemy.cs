using UnityEngine;

/// <summary>
/// 敌人移动: the enemy faces its target, starts its skill or attack when in reach and off cooldown,
/// and otherwise walks closer. Off camera a subclass may take over (OutOfCameraAction).
/// </summary>
public abstract class MoveNormalEnemy : StateMachineBehaviour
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
        if (target.curStateType != Enemy.StateType.Move || target.target == null
            || target.isPlayerDead || target.isPlayerBite)
        {
            return;
        }
        // CheckIsOutOfCamera is true while the enemy is in view.
        if (!CameraManager.Instance.CheckIsOutOfCamera(target.curTransform) && !OutOfCameraAction())
        {
            return;
        }
        target.LookTarget();
        if (target.SetSkill())
        {
            return;
        }
        float dis = Mathf.Abs(target.target.curTransform.position.z - target.curTransform.position.z);
        if (dis <= target.attackRadius)
        {
            if (target.attacks.Length > 0 && target.curAttackCD <= 0)
            {
                target.ChangeState(Enemy.StateType.Attack);
            }
        }
        else
        {
            target.DoMove(target.moveSpeed);
        }
    }

    protected virtual void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        target.moveSpeed = target.walkSpeed;
    }

    /// <summary>
    /// True lets the enemy walk back into view as usual; false means the subclass has acted.
    /// </summary>
    protected virtual bool OutOfCameraAction()
    {
        return true;
    }
}
