/*
 * Drives an enemy's skill animator state. Entry finds the Enemy on the animator's parent and shows
 * the current skill's MidSkill object. Updates set the animator speed from that skill's curve, and
 * the end of the clip calls AfterSkill. Exit resets the speed and hides the object.
 */
using UnityEngine;

/// <summary>
/// 敌人技能: switches on the chosen skill and, when the clip ends, picks the next skill and walks
/// again. Subclasses change what follows the skill.
/// </summary>
public abstract class SkillNormalEnemy : StateMachineBehaviour
{
    protected Enemy target;
    private NormalSkill skill;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
        // With no skills, skill stays null, so activation and the speed curve are skipped;
        // CurSkill must be a valid index into skills.
        skill = target.skills.Length > 0 ? target.skills[target.CurSkill].MidSkill : null;
        if (skill != null)
        {
            skill.gameObject.SetActive(true);
        }
        StateEnter(animator, stateInfo, layerIndex);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            // If no Enemy was found on entry, entry runs again on each update until one is found.
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.Skill)
        {
            return;
        }
        if (skill != null)
        {
            animator.speed = skill.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
        }
        // Past the clip end, AfterSkill would run every update, but its switch to Move makes the
        // state check above return from then on.
        if (stateInfo.normalizedTime >= 1.0f)
        {
            animator.speed = 1f;
            AfterSkill();
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.speed = 1f;
        if (skill != null && skill.gameObject.activeSelf)
        {
            skill.gameObject.SetActive(false);
        }
    }

    protected virtual void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    protected virtual void AfterSkill()
    {
        target.ChoseNextSkill();
        target.ChangeState(Enemy.StateType.Move);
    }
}
