using UnityEngine;

/// <summary>
/// 玩家普攻动作节点
/// </summary>
public class AnimatorPlayerNormalAttack : StateMachineBehaviour
{
    //是否被打断了
    private bool beInterrupt;

    /// <summary>
    /// The attack chosen on entry by CurAttack. It switches itself off when finished, which is the
    /// end signal read in the update.
    /// </summary>
    private NormalSkill curAttack;

    private float ConstSpeedMoveTime = -1f;

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.Attack;
        curAttack = Player.Instance.attacks[Player.Instance.CurAttack];
        curAttack.gameObject.SetActive(true);
        //禁止敌人技能(ipad的障碍物出现了)
        LevelManger.Instance.SetEnemyBlock(true);
        beInterrupt = false;
    }

    // OnStateUpdate is called right after Animator.OnAnimatorMove(). Code that processes and affects root motion should be implemented here
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Does nothing once another state owns the player or a special effect is active.
        if (Player.Instance.stateType != PlayerStateType.Attack || Player.Instance.curSpecialType != SpecialType.None)
            return;

        if (Player.Instance.isGround)
        {
            Player.Instance.CurSpeedZ = 0;
        }
        // The update runs only on the node named after the current combo index, so a transition
        // blending into the next attack does not drive this one.
        if (!stateInfo.IsName("Attack" + Player.Instance.CurAttack))
            return;
        // The interrupt window opens once per attack, at the first frame past interruptAnima. A
        // value of 0 or less disables it.
        if (!beInterrupt && curAttack.interruptAnima > 0 && curAttack.interruptAnima < stateInfo.normalizedTime)
        {
            beInterrupt = true;
            Player.Instance.SetInterrupt(curAttack.interruptTime, true);
        }
        // The skill's curve maps the animation's normalized time to playback speed. Every exit
        // path resets the speed to 1.
        animator.speed = curAttack.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
        if (!curAttack.gameObject.activeSelf)
        {
            // When the attack finishes, a queued skill takes priority over a queued combo attack.
            // Otherwise control returns to movement.
            if (!Player.Instance.willDoSkill)
            {
                if (Player.Instance.willAttack)
                {
                    Player.Instance.nextAttack();
                }
                else
                {
                    animator.speed = 1f;
                    Player.Instance.AfterJumpAttack = false;
                    Player.Instance.SetAnimation("StateI", PlayerStateType.Move);
                }
            }
            else
            {
                animator.speed = 1f;
                Player.Instance.SetSkill(Player.Instance.CurSkill);
			}
        }
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.speed = 1f;
        base.OnStateExit(animator, stateInfo, layerIndex);

        //允许敌人技能(ipad的障碍物消失了)
        LevelManger.Instance.SetEnemyBlock(false);
    }
}
