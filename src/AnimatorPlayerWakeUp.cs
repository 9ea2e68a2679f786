using UnityEngine;

/// <summary>
/// 玩家被倒地
/// </summary>
public class AnimatorPlayerWakeUp : StateMachineBehaviour
{
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.WakeUp;

        // Forward speed is cleared only when the player lands on the ground, so a fall while
        // airborne keeps its speed.
        if(Player.Instance.isGround)
        {
            Player.Instance.CurSpeedZ = 0;
        }
    }

    // OnStateUpdate is called right after Animator.OnAnimatorMove(). Code that processes and affects root motion should be implemented here
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The player returns to movement once the get-up clip has fully played.
        if (stateInfo.normalizedTime > 1)
        {
            Player.Instance.SetAnimation(PlayerStateType.Move); 
        }
    }
}
