using UnityEngine;

/// <summary>
/// 赛车跑动作节点
/// </summary>
public class AnimatorPlayerRaceRun : StateMachineBehaviour
{
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The on-foot part of the race.
        Player.Instance.stateType = PlayerStateType.RaceRun;
    }

    // OnStateUpdate is called right after Animator.OnAnimatorMove(). Code that processes and affects root motion should be implemented here
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Getting on a vehicle switches to Stand. This check runs every frame while the flag stays
        // set.
        if (Player.Instance.isOnVehicle)
        {
            Player.Instance.SetAnimation(PlayerStateType.Stand);
        }

    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
  
    }

}
