using UnityEngine;

/// <summary>
/// 玩家循环状态
/// </summary>
public class AnimatorPlayerRollLoop : StateMachineBehaviour {
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The roll keeps looping for as long as the player has a path assigned.
        Player.Instance.stateType = PlayerStateType.RollLoop;
    }

    // OnStateUpdate is called right after Animator.OnAnimatorMove(). Code that processes and affects root motion should be implemented here
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        if (Player.Instance.stateType != PlayerStateType.RollLoop)
            return;

        // If pathTF is cleared, the roll ends and control returns to movement.
        if (Player.Instance.pathTF == null)
        {
            Player.Instance.SetAnimation(PlayerStateType.Move);
        }
    }
}
