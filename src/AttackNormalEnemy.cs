using UnityEngine;

/// <summary>
/// 敌人攻击: switches on the chosen attack, plays it at its speed curve and, when the clip ends,
/// picks the next attack and walks again. Subclasses change what follows the attack.
/// </summary>
public abstract class AttackNormalEnemy : StateMachineBehaviour
{
    protected Enemy target;
    private NormalSkill attack;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
        attack = target.attacks.Length > 0 ? target.attacks[target.CurAttack] : null;
        if (attack != null)
        {
            attack.gameObject.SetActive(true);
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
        // The clip may still play after the logical state has changed.
        if (target.curStateType != Enemy.StateType.Attack)
        {
            return;
        }
        if (attack != null)
        {
            animator.speed = attack.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
        }
        if (stateInfo.normalizedTime >= 1.0f)
        {
            animator.speed = 1f;
            AfterAttack();
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.speed = 1f;
        if (attack != null && attack.gameObject.activeSelf)
        {
            attack.gameObject.SetActive(false);
        }
    }

    protected virtual void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    protected virtual void AfterAttack()
    {
        target.ChoseNextAttack();
        target.ChangeState(Enemy.StateType.Move);
    }
}
