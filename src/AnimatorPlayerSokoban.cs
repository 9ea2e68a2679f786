/*
 * Runs the box-pushing state, switching between the "SokobanReady" and "SokobanMove" animator
 * states by the player's isRun flag. The sword is hidden on entry and on every update, and shown
 * again on exit. While pushing a box that needs climbing, the player switches to ClimbWall once
 * the box's high point is within the first climb property's height. isNoSokoban drops the box and
 * returns to Move.
 */
using UnityEngine;

/// <summary>
/// sokoban动作节点
/// </summary>
public class AnimatorPlayerSokoban : StateMachineBehaviour
{
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.Sokoban;
        if (Player.Instance.isSwordShow)
        {
            Player.Instance.SetShowSword(false);
        }
    }

    // OnStateUpdate is called right after Animator.OnAnimatorMove(). Code that processes and affects root motion should be implemented here
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.Instance.stateType != PlayerStateType.Sokoban)
            return;

        if (Player.Instance.isSwordShow)
        {
            Player.Instance.SetShowSword(false);
        }

        // Ready starts moving on run input, but a box within climb range goes straight to
        // ClimbWall instead.
        if (stateInfo.IsName("SokobanReady"))
        {
            if (Player.Instance.isRun)
            {
                if (Player.Instance.SokobanBox != null)
                {
                    if (Player.Instance.SokobanBox.isNeedClimb)
                    {
                        // Example with ClimbHight 2: a high point of 3.5 and player y of 2.0 give
                        // 1.5, so ClimbWall follows. A player y of 1.0 gives 2.5, so pushing goes
                        // on.
                        if (Player.Instance.SokobanBox.TheHighPointPos - Player.Instance.curTransform.position.y <= Player.Instance.ClimbWallPropertys[0].ClimbHight)
                        {
                            Player.Instance.SetAnimation(PlayerStateType.ClimbWall);
                        }
                        else
                        {
                            Player.Instance.PlayAnimation("SokobanMove");
                        }
                    }
                    else
                    {
                        Player.Instance.PlayAnimation("SokobanMove");
                    }
                }
                else
                {
                    Player.Instance.PlayAnimation("SokobanMove");
                }
            }
        }
        else if (stateInfo.IsName("SokobanMove"))
        {
            // Releasing run drops back to Ready; while running, only the climb check can leave
            // Move.
            if (!Player.Instance.isRun)
            {
                Player.Instance.PlayAnimation("SokobanReady");
            }
            else
            {
                if (Player.Instance.SokobanBox!= null )
                {
                    if (Player.Instance.SokobanBox.isNeedClimb)
                    {
                        if (Player.Instance.SokobanBox.TheHighPointPos - Player.Instance.curTransform.position.y <= Player.Instance.ClimbWallPropertys[0].ClimbHight)
                        {
                            Player.Instance.SetAnimation(PlayerStateType.ClimbWall);
                        }
                    }
                }
            }
        }

        // Checked every frame after the branches above, whichever animation they chose.
        if(Player.Instance.isNoSokoban)
        {
            Player.Instance.SetRemoveSokobanBox();
            Player.Instance.SetAnimation(PlayerStateType.Move);
        }
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Exit always leaves the sword shown, whichever state comes next.
        if (!Player.Instance.isSwordShow)
        {
            Player.Instance.SetShowSword(true);
        }
    }
}
