/*
 * Runs Birdon's airborne attack. On entry it records the vertical offset and the absolute z
 * distance to its target and takes attacks[2] for timing. Each frame it sets the animator speed
 * from that attack's SkillAnimSpeed curve, moves by the recorded amounts through the first 80% of
 * the clip, and returns to Fly when the clip ends.
 */
using UnityEngine;

/// <summary>
/// 空中攻击
/// </summary>
public class FlyAttackBirdon : StateMachineBehaviour
{
    private BirdonBoss target;
    public GameObject attackEffect;

    private float speedY;
    private float speedZ;
    private NormalSkill attack;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BirdonBoss>();
        }

        Vector3 targetOffsetPos = target.target.curTransform.position - target.curTransform.position;
        speedY = targetOffsetPos.y;
        speedZ = Mathf.Abs(targetOffsetPos.z);

        // Index 2 matches the attack BirdonBoss picks while airborne, so attacks needs at least 3
        // entries.
        attack = target.attacks[2];
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != Enemy.StateType.FlyAttack)
        {
            return;
        }

        // The curve is sampled at normalized time, so it can speed up or slow down parts of the
        // swoop.
        animator.speed = attack.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);

        if (stateInfo.normalizedTime <= 0.8f)
        {
            target.DomoveY(speedY);
            target.DoMove(speedZ);
        }

        if (stateInfo.normalizedTime >= 1.0f)
        {
            target.ChangeState(Enemy.StateType.Fly);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Restoring speed 1 stops the curve's last value from carrying into the next state.
        animator.speed = 1f;
    }
}
