/*
 * Drives Belial's back-jump animator state. Each frame in BackJump it applies the forced move, and
 * once the clip finishes it marks the jump successful and picks between a skill and a provoke.
 * Setting isBackJumpSuccess before ChoseNextSkill makes Belial choose skill 1.
 */
using UnityEngine;

/// <summary>
/// 后跳攻击中
/// </summary>
public class BackJumpBelial : StateMachineBehaviour
{
    private Belial target;
    public float skill2Rate = 0.5f;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Belial>();
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != Enemy.StateType.BackJump)
        {
            return;
        }

        target.DoForceMove();

        if (stateInfo.normalizedTime >= 1.0f)
        {
            target.isBackJumpSuccess = true;

            int random = Random.Range(0, 100);

            // random is 0..99 and the check uses <=, so with skill2Rate 0.5 the values 0..50 pass,
            // which is 51 of 100 draws.
            if (random <= skill2Rate * 100)
            {
                //使用技能
                target.ChoseNextSkill();
                target.ChangeState(Enemy.StateType.Skill);
            }
            else
            {
                //蔑视
                target.ChangeState(Enemy.StateType.Provoke);
            }
        }
    }
}
