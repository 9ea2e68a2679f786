using UnityEngine;

/// <summary>
/// 玩家冲刺动作节点
/// </summary>
public class AnimatorPlayerRushAttack : StateMachineBehaviour
{
    private bool beInterrupt;

    /// <summary>
    /// The skill object also acts as the end signal: the rush ends when it switches itself off.
    /// </summary>
    private NormalSkill playerRushAttack;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        Player.Instance.stateType = PlayerStateType.RushAttack;
        playerRushAttack = Player.Instance.playerRushAttack;
        playerRushAttack.gameObject.SetActive(true);

        // Each entry opens the interrupt window once again.
        beInterrupt = false;

        //禁止其他技能(ipad端的障碍块出现)
        LevelManger.Instance.SetBlock(true);
    }

    // OnStateUpdate is called right after Animator.OnAnimatorMove(). Code that processes and affects root motion should be implemented here
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.Instance.stateType != PlayerStateType.RushAttack)
            return;

        animator.speed = playerRushAttack.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);


        // The interrupt window opens once, past interruptAnima. A value of 0 or less disables it.
        if (!beInterrupt && Player.Instance.playerRushAttack.interruptAnima > 0 && Player.Instance.playerRushAttack.interruptAnima < stateInfo.normalizedTime)
        {
            beInterrupt = true;
            Player.Instance.SetInterrupt(Player.Instance.playerRushAttack.interruptTime, true);
        }

        if (!playerRushAttack.gameObject.activeSelf)
        {
            // The rush ends when its skill object goes inactive, and the speed resets to 1.
            Player.Instance.SetAnimation(PlayerStateType.Move); 
            animator.speed = 1f;
        }

    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.speed = 1f;
    }
}
