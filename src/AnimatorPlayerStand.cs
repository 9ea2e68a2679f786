using UnityEngine;

/// <summary>
/// 玩家站立动作节点
/// </summary>
public class AnimatorPlayerStand : StateMachineBehaviour
{
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.Stand;
    }

    // OnStateUpdate is called right after Animator.OnAnimatorMove(). Code that processes and affects root motion should be implemented here
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Both checks run every frame. If both hold, the RaceRun call comes last.
        if (Player.Instance.isRaceModeDown)
        {
            Player.Instance.SetAnimation(PlayerStateType.Down);
        }

        if (Player.Instance.isOnBridge)
        {
            Player.Instance.SetAnimation(PlayerStateType.RaceRun);
        }

    }

}
