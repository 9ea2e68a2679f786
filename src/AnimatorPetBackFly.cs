using UnityEngine;

public class AnimatorPetBackFly : StateMachineBehaviour
{
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.BackFly;
    }
    /// <summary>
    /// Skips this once another state has taken over. Otherwise it returns to Move only when the
    /// clip has played through and the player is grounded.
    /// </summary>
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.Instance.stateType != PlayerStateType.BackFly)
        {
            return;
        }
        if (Player.Instance.isGround && stateInfo.normalizedTime >= 1)
        {
            Player.Instance.SetAnimation(PlayerStateType.Move);
        }
    }
}
