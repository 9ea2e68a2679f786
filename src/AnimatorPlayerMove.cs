/*
 * Runs the player's ground-movement state. Each frame it maps the run and ground flags to an Idle
 * or Run sub-state, drives the "WalkSpeed" animator parameter and repeats a footstep clip on a
 * timer. Entering resets the player to Idle with gravity on and lowers the level block, and
 * leaving raises it again. Losing the ground from here hands over to the Jump state.
 */
using UnityEngine;

/// <summary>
/// 玩家移动动作节点
/// </summary>
public class AnimatorPlayerMove : StateMachineBehaviour
{
    //移动音效
    public AudioClip RunAudio;
    public AudioClip WalkAudio;

    /// <summary>
    /// Time.time on the frame the Run sub-state began; footstep audio waits startPlayTm seconds
    /// from here.
    /// </summary>
    private float beginMoveTm;
    private float audioContinueTm;
    /// <summary>
    /// Countdown until the footstep clip plays again, refilled from audioContinueTm. It is zeroed
    /// on entering Run so the first clip plays as soon as the delay passes.
    /// </summary>
    private float tempAudioContinueTm;
    public float startPlayTm = 1.0f;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.Move;

        Player.Instance.isGravity = true;
        Player.Instance.CurMoveState = MoveState.Idle;
        animator.SetFloat("WalkSpeed", 0);

        //允许其他技能(ipad端的障碍块消失)
        LevelManger.Instance.SetBlock(false);
    }

    // OnStateUpdate is called right after Animator.OnAnimatorMove(). Code that processes and affects root motion should be implemented here
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Skips the frame while this is the state named "Move" and stateType does not cast to 0.
        if ((int)Player.Instance.stateType != 0 && stateInfo.IsName("Move"))
            return;

        if (Player.Instance.isRun && Player.Instance.isGround)
        {
            // The work below runs only on the frame Idle turns into Run; later frames fall through
            // to the audio timer.
            if (Player.Instance.CurMoveState != MoveState.Run)
            {
                beginMoveTm = Time.time;
                tempAudioContinueTm = 0;

                if (Player.Instance.moveMode == PlayerMoveMode.Run)
                {
                    // WalkSpeed is 1 in run mode, -1 in any other mode and 0 when idle.
                    animator.SetFloat("WalkSpeed", 1);
                    if (RunAudio != null)
                        audioContinueTm = RunAudio.length;
                }
                else
                {
                    animator.SetFloat("WalkSpeed", -1);
                    if (WalkAudio != null)
                        audioContinueTm = WalkAudio.length;
                }
                Player.Instance.CurMoveState = MoveState.Run;

                // A pending back jump is consumed on the first Run frame. Returning skips the
                // airborne check below for that frame.
                if(Player.Instance.willBeBackJump)
                {
                    Player.Instance.willBeBackJump = false;
                    Player.Instance.SetAnimation(PlayerStateType.BackJump);
                    return;
                }
            }
            else
            {
                // Example: with startPlayTm 1.0, a 0.8 s clip and Run entered at t=5, the clip
                // first plays at t≥6. It plays again after the countdown falls from 0.8 to 0 by
                // deltaTime. Nothing plays or counts down while a special type is set.
                if (Time.time - beginMoveTm >= startPlayTm && Player.Instance.curSpecialType == SpecialType.None)
                {
                    if (tempAudioContinueTm <= 0)
                    {

                        if (Player.Instance.moveMode == PlayerMoveMode.Run)
                        {
                            if (RunAudio != null)
                                SoundManager.self.SetEffectAC(RunAudio);
                        }
                        else 
                        {
                            if (WalkAudio != null)
                                SoundManager.self.SetEffectAC(WalkAudio);
                        }
                        tempAudioContinueTm = audioContinueTm;
                    }
                    else
                    {
                        tempAudioContinueTm -= Time.deltaTime;
                    }
                }

            }
        }
        else
        {
            if(Player.Instance.CurMoveState != MoveState.Idle)
            {
                animator.SetFloat("WalkSpeed", 0);
                Player.Instance.CurMoveState = MoveState.Idle;
            }

        }

        // Checked on every frame that passes the first guard, whichever branch ran above. Walking
        // off an edge therefore resets the jump count and forward speed before switching to Jump.
        if (!Player.Instance.isGround)
        {
            Player.Instance.jumpCount = 0;
            Player.Instance.CurSpeedZ = 0;

            Player.Instance.AfterJumpAttack = true;
            Player.Instance.isGravity = true;
            Player.Instance.SetAnimation(PlayerStateType.Jump);
        }
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        //禁止其他技能(ipad端的障碍块出现)
        LevelManger.Instance.SetBlock(true);
    }
}
