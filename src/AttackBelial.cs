/*
 * Chains Belial's attacks into combos. When an attack state ends, AfterAttack asks GetBatterI for
 * a follow-up attack index. If one is drawn, Belial re-enters Attack at once; otherwise the base
 * behaviour runs. The Belial component is cached from the animator's parent on state entry because
 * GetBatterI reads its isViolent flag.
 */
using UnityEngine;

/// <summary>
/// 使用攻击后
/// </summary>
public class AttackBelial : AttackNormalEnemy
{
    private Belial belial;

    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (belial == null)
        {
            belial = animator.transform.parent.GetComponent<Belial>();
        }
    }

    /// <summary>
    /// 攻击状态中断后
    /// </summary>
    protected override void AfterAttack()
    {
        int i = GetBatterI();

        if (i > 0)
        {
            // Zeroing curAttackCD lets the follow-up start without waiting out a cooldown.
            target.CurAttack = i;
            target.curAttackCD = 0;
            target.ChangeState(Enemy.StateType.Attack);
        }
        else
        {
            base.AfterAttack();
        }
    }

    /// <summary>
    /// Random.Range excludes its upper bound. After attack 0 or 1 it draws 0..2: 1 gives 2, 2 gives
    /// 3 and 0 ends the chain, while violent draws 1..2 and always continues. After 2 or 3 it goes
    /// to 4 on half the draws, or always when violent. Any other attack returns -1.
    /// </summary>
    private int GetBatterI()
    {
        int rt = -1;

        switch (target.CurAttack)
        {
            case 0:
            case 1:
                int random4 = Random.Range(0, 3);

                if (belial.isViolent)
                {
                    random4 = Random.Range(1, 3);
                }

                if (random4 == 1)
                {
                    rt = 2;
                }
                else if (random4 == 2)
                {
                    rt = 3;
                }
                break;
            case 2:
            case 3:
                int random5 = Random.Range(0, 2);
                if (belial.isViolent)
                {
                    random5 = 1;
                }
                if (random5 == 1)
                {
                    rt = 4;
                }
                break;
        }

        return rt;
    }
}
