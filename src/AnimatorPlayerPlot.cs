using UnityEngine;

/// <summary>
/// 玩家剧情
/// </summary>
public class AnimatorPlayerPlot : StateMachineBehaviour
{
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The player is in a scripted sequence.
        Player.Instance.stateType = PlayerStateType.Plot;
    }

    // OnStateUpdate is called right after Animator.OnAnimatorMove(). Code that processes and affects root motion should be implemented here
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.Instance.stateType != PlayerStateType.Plot)
            return;

        // Only the moving plot clips walk toward plotGoal. Any other plot clip waits for outside
        // code to change the state.
        if (stateInfo.IsName("PlotRun") || stateInfo.IsName("PlotWalk") || stateInfo.IsName("PlotRollLoop"))
        {
            // Within 0.1 units the position snaps exactly onto the goal. X is then restored from
            // SpecialTypeOriPos so the player rejoins the original lane.
            if (Vector3.Distance(Player.Instance.curTransform.position, Player.Instance.plotGoal) <= 0.1f)
            {
                Player.Instance.curTransform.position = Player.Instance.plotGoal;
                Tool.SetPositionX(Player.Instance.curTransform, Player.Instance.SpecialTypeOriPos.x);
                Player.Instance.SetAnimation(PlayerStateType.Move);
            }
            else
            {
                Player.Instance.ClimbTheWall(Player.Instance.plotGoal - Player.Instance.curTransform.position);
            }
        }
    }
}
