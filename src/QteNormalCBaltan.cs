/*
 * After Baltan's QTE C finishes, it moves to QTECWakeup instead of the base QTE C follow-up.
 */
using UnityEngine;

/// <summary>
/// 巴尔坦的Q键按完回到Wakeup状态
/// </summary>
public class QteNormalCBaltan : QteNormalC
{
    protected override void AfterQteC(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        target.ChangeState(Enemy.StateType.QTECWakeup);
    }
}
