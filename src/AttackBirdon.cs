/*
 * When a Birdon attack ends, a bird under gravity uses the base follow-up, while an airborne one
 * returns to Fly.
 */
using UnityEngine;

/// <summary>
/// 使用攻击后
/// </summary>
public class AttackBirdon : AttackNormalEnemy
{
    protected override void AfterAttack()
    {
        if (target.isGravity)
        {
            base.AfterAttack();
        }
        else
        {
            target.ChangeState(Enemy.StateType.Fly);
        }
    }
}
