/*
 * Plays a player skill that may be split into Pre, Middle and End phases, each an animator state
 * named "Skill{CurSkill}" plus the phase name. Entry chooses the matching NormalSkill (MidSkill by
 * default), activates it, turns gravity off and raises the enemy block. Updates apply the skill's
 * interrupt point, speed curve and gravity time. When the skill object goes inactive, control
 * moves to the next phase or back to Move. Exit switches off a still-active skill, lowers the
 * block and clears isSkillEnter.
 */
using UnityEngine;

/// <summary>
/// 玩家普通技能动作节点
/// </summary>
public class AnimatorPlayerSkill : StateMachineBehaviour
{
    //是否进入攻击状态
    private bool isattack;

    //是否被打断了
    private bool beInterrupt;

    /// <summary>
    /// Phase skill chosen on entry; its active flag ends the phase.
    /// </summary>
    private NormalSkill curSkill;

    private float ConstSpeedMoveTime = -1f;

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.Skill;
        curSkill = Player.Instance.skills[Player.Instance.CurSkill].MidSkill;
        // Example with CurSkill 2: in "Skill2Pre" PreSkill is used, in "Skill2End" EndSkill, and
        // in any other state MidSkill. Skills with neither phase always use MidSkill.
        if (Player.Instance.skills[Player.Instance.CurSkill].isHavePre || Player.Instance.skills[Player.Instance.CurSkill].isHaveEnd)
        {
            if (stateInfo.IsName("Skill" + Player.Instance.CurSkill + "Pre"))
            {
                curSkill = Player.Instance.skills[Player.Instance.CurSkill].PreSkill;
            }

            if (stateInfo.IsName("Skill" + Player.Instance.CurSkill + "End"))
            {
                curSkill = Player.Instance.skills[Player.Instance.CurSkill].EndSkill;
            }
        }

        curSkill.gameObject.SetActive(true);
        Player.Instance.isGravity = false;
        //禁止敌人技能(ipad的障碍物出现了)
        LevelManger.Instance.SetEnemyBlock(true);
        beInterrupt = false;
    }

    // OnStateUpdate is called right after Animator.OnAnimatorMove(). Code that processes and affects root motion should be implemented here
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.Instance == null || Player.Instance.stateType != PlayerStateType.Skill)
            return;
        // An interruptAnima of 0 or less turns this off. With 0.4, the first frame past 40% of the
        // clip calls SetInterrupt once, and beInterrupt blocks repeats until the next entry.
        if (!beInterrupt && curSkill.interruptAnima > 0 && curSkill.interruptAnima < stateInfo.normalizedTime)
        {
            beInterrupt = true;
            Player.Instance.SetInterrupt(curSkill.interruptTime, true);
        }

        animator.speed = curSkill.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);

        // Gravity, switched off on entry, returns once normalized time passes gravityAnimatime, or
        // else when the skill object goes inactive.
        if (stateInfo.normalizedTime > curSkill.gravityAnimatime)
        {
            Player.Instance.isGravity = true;
        }

        if (!curSkill.gameObject.activeSelf)
        {
            Player.Instance.isGravity = true;
            animator.speed = 1f;
            //改变出情况
            if (Player.Instance.skills[Player.Instance.CurSkill].isHavePre || Player.Instance.skills[Player.Instance.CurSkill].isHaveEnd)
            {
                // Phase order: Pre goes to Middle; Middle goes to End when isHaveEnd and to Move
                // otherwise; End goes to Move.
                if (stateInfo.IsName("Skill" + Player.Instance.CurSkill + "Middle"))
                {
                    if (Player.Instance.skills[Player.Instance.CurSkill].isHaveEnd)
                    {
                        Player.Instance.PlayAnimation("Skill" + Player.Instance.CurSkill + "End"); //执行后摇
                    }
                    else
                    {
                        Player.Instance.SetAnimation(PlayerStateType.Move);
                    }
                }
                else if (stateInfo.IsName("Skill" + Player.Instance.CurSkill + "Pre"))
                {
                    Player.Instance.PlayAnimation("Skill" + Player.Instance.CurSkill + "Middle");
                }
                else if (stateInfo.IsName("Skill" + Player.Instance.CurSkill + "End"))
                {
                    Player.Instance.SetAnimation(PlayerStateType.Move);
                }
            }
            else //完全可以技能动作完成后执行这个
            {
                Player.Instance.SetAnimation(PlayerStateType.Move);
            }
        }
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Only a skill still active at exit, as when another state takes over early, is switched
        // off here, along with the gravity and speed reset.
        if (curSkill.gameObject.activeSelf)
        {
            curSkill.gameObject.SetActive(false);
            Player.Instance.isGravity = true;
            animator.speed = 1f;
        }
        //允许敌人技能(ipad的障碍物消失了)
        LevelManger.Instance.SetEnemyBlock(false);
        Player.Instance.isSkillEnter = false;
    }
}
