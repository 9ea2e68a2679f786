/*
 * When a Baltan skill ends, a caught player is released and Baltan goes straight into the attack
 * that ChoseNextAttack forces after a catch; otherwise the base behaviour runs.
 */
using UnityEngine;

/// <summary>
/// 释放技能
/// </summary>
public class SkillBaltan : SkillNormalEnemy
{
    private Baltan baltan;

    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (baltan == null)
        {
            baltan = animator.transform.parent.GetComponent<Baltan>();
        }
    }

    /// <summary>
    /// 判断是否是释放抓取技能
    /// </summary>
    protected override void AfterSkill()
    {
        if (baltan.isCatchPlayer)
        {
            Player.Instance.SetAdsorption(false, null);

            // Must run while isCatchPlayer is still true, because ChoseNextAttack reads it to
            // force attack 2 and then clears it.
            baltan.ChoseNextAttack();
            baltan.ChangeState(Enemy.StateType.Attack);
        }        
        else
        {
            base.AfterSkill();
        }
    }
}
