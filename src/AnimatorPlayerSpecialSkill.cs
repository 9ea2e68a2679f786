using UnityEngine;

/// <summary>
/// 玩家特殊技能动作节点
/// </summary>
public class AnimatorPlayerSpecialSkill : StateMachineBehaviour
{
    //是否进入攻击状态
    private bool isattack;

    //是否被打断了
    private bool beInterrupt;

    private NormalSkill curSkill;

    private float ConstSpeedMoveTime = -1f;

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.SpecialSkill;
        // The special skill has no completion check here. It ends only when another state takes
        // over, and exit then tidies up.
        curSkill = Player.Instance.specialSkill;
        curSkill.gameObject.SetActive(true);
        Player.Instance.isGravity = false;

        beInterrupt = false;
    }

    // OnStateUpdate is called right after Animator.OnAnimatorMove(). Code that processes and affects root motion should be implemented here
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.Instance.stateType != PlayerStateType.SpecialSkill)
            return;
        if (!beInterrupt && curSkill.interruptAnima > 0 && curSkill.interruptAnima < stateInfo.normalizedTime)
        {
            beInterrupt = true;
            Player.Instance.SetInterrupt(curSkill.interruptTime, true);
        }

        animator.speed = curSkill.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);

        if (stateInfo.normalizedTime > curSkill.gravityAnimatime)
        {
            Player.Instance.isGravity = true;
        }

        //移动处理
        if (ConstSpeedMoveTime > 0f)
        {
            Player.Instance.ConstSpeedMove();
            ConstSpeedMoveTime -= Time.deltaTime;
        }
        else
        {
            Player.Instance.DoForceMove();
        }

    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        if (curSkill.gameObject.activeSelf)
        {
            curSkill.gameObject.SetActive(false);
        }
        // Exit always restores gravity and normal animation speed, however the skill ended.
        Player.Instance.isGravity = true;
        animator.speed = 1f;
    }
}
