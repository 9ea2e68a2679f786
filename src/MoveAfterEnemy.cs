/*
 * Movement state for AfterEnemy: when the enemy leaves the camera view it goes to Down instead of
 * the base handling, and the base StateEnter still runs before the component is cached.
 */
using UnityEngine;

/// <summary>
/// 状态前移动敌人
/// </summary>
public class MoveAfterEnemy : MoveNormalEnemy
{
    private AfterEnemy afterEnemy;

    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.StateEnter(animator, stateInfo, layerIndex);

        if (afterEnemy == null)
        {
            afterEnemy = animator.transform.parent.GetComponent<AfterEnemy>();
        }
    }

    protected override bool OutOfCameraAction()
    {
        afterEnemy.ChangeState(Enemy.StateType.Down);

        return false;
    }
}
