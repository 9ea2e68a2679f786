using UnityEngine;

/// <summary>
/// 赛车奔跑射击动作节点
/// </summary>
public class AnimatorPlayerRunShoot : StateMachineBehaviour
{
    private NormalSkill skill;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The running-shoot skill object is turned on for the duration of this node.
        Player.Instance.stateType = PlayerStateType.RunShoot;
        skill = Player.Instance.shootSkills.runShoot;
        skill.gameObject.SetActive(true);
    }

    // OnStateUpdate is called right after Animator.OnAnimatorMove(). Code that processes and affects root motion should be implemented here
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        // Both checks run every frame. If both hold in the same frame, the later call to RaceRun
        // is made last.
        if (Player.Instance.isOnVehicle)
        {
            Player.Instance.SetAnimation(PlayerStateType.Shoot);
        }

        if(stateInfo.normalizedTime > 1)
        {
            Player.Instance.SetAnimation(PlayerStateType.RaceRun);
        }

    }
}
