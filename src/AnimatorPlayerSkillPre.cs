using UnityEngine;

/// <summary>
/// 玩家技能的预动作
/// </summary>
public class AnimatorPlayerSkillPre : StateMachineBehaviour
{
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // This node only sequences the clips. It never starts any skill object.
        Player.Instance.stateType = PlayerStateType.Skill;
    }

    // OnStateUpdate is called right after Animator.OnAnimatorMove(). Code that processes and affects root motion should be implemented here
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // After the clip ends, Pre moves on to the main skill node and End returns to movement.
        if (stateInfo.normalizedTime > 1)
        {
            if (stateInfo.IsName("Skill" + Player.Instance.CurSkill + "Pre"))
            {
                Player.Instance.PlayAnimation("Skill" + Player.Instance.CurSkill);
            }
            else if (stateInfo.IsName("Skill" + Player.Instance.CurSkill + "End"))
            {
                Player.Instance.SetAnimation(PlayerStateType.Move);
            }
        }
    }
}
