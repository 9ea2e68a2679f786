using UnityEngine;

/// <summary>
/// 玩家被眩晕动作节点
/// </summary>
public class AnimatorPlayerStun : StateMachineBehaviour
{

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.Stun;
    }

    // OnStateUpdate is called right after Animator.OnAnimatorMove(). Code that processes and affects root motion should be implemented here
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.Instance.stateType != PlayerStateType.Stun)
            return;

        // The stun ends when the timer reaches zero or less. RemoveSpecialAttack is expected to
        // leave this state.
        if(Player.Instance.curSpecialStateContinueTm <= 0)
        {
            Player.Instance.RemoveSpecialAttack();
        }
    }
}
