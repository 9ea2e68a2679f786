using UnityEngine;

/// <summary>
/// 赛车射击动作节点
/// </summary>
public class AnimatorPlayerShoot : StateMachineBehaviour
{
    private NormalSkill skill;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The standing shoot skill is started on entry.
        Player.Instance.stateType = PlayerStateType.Shoot;
        skill = Player.Instance.shootSkills.standShoot;
        skill.gameObject.SetActive(true);
    }

    // OnStateUpdate is called right after Animator.OnAnimatorMove(). Code that processes and affects root motion should be implemented here
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        // Exit checks are made in order each frame: down, then bridge, then clip end. When several
        // hold at once, the last call made wins.
        if (Player.Instance.isRaceModeDown)
        {
            Player.Instance.SetAnimation(PlayerStateType.DownShoot);
        }

        if(Player.Instance.isOnBridge)
        {
            Player.Instance.SetAnimation(PlayerStateType.RunShoot);
        }

        if (stateInfo.normalizedTime > 1)
        {
            Player.Instance.SetAnimation(PlayerStateType.Stand);
        }
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

}
