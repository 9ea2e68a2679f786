using UnityEngine;

/// <summary>
/// 单纯的跑动作节点
/// </summary>
public class AnimatorPlayerRun : StateMachineBehaviour
{
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // This node reports itself as Move (0), the same as the movement node.
        Player.Instance.stateType = PlayerStateType.Move;
        Debug.Log("AnimatorMove");
    } 

    // OnStateUpdate is called right after Animator.OnAnimatorMove(). Code that processes and affects root motion should be implemented here
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Movement is state type 0. This node acts only while it still owns the player.
        if ((int)Player.Instance.stateType !=0 )
            return;

        if (!Player.Instance.isRun)
        {
            Player.Instance.SetAnimation(PlayerStateType.Move); 
        }
    }
}
