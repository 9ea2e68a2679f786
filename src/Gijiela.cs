using UnityEngine;

/// <summary>
/// 齐杰拉: its attack swallows the hero, who is held at playerFollowPoint; each tap of the hero
/// hits it, and EndSwallow lets the hero go.
/// </summary>
public class Gijiela : Enemy
{
    public Transform playerFollowPoint;

    public void EndSwallow()
    {
        if (curHp <= 0)
        {
            return;
        }
        ChoseNextAttack();
        ChangeState(StateType.Move);
    }
}
