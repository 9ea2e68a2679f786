/*
 * On entering the pre-death animator state, marks the player as WillDead, stops movement, calls
 * LevelManger.NoticeEnemy(true) and starts the game panel's pre-death charging; updates do nothing
 * once the player's state changes.
 */
using UnityEngine;

public class AnimatorPlayerWillDead : StateMachineBehaviour
{
    public AnimatorPlayerWillDead()
    {

    }
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.WillDead;
        Player.Instance.SetMove(false);

        LevelManger.Instance.NoticeEnemy(true);
        UIManager.mInstance.panelGame.ChargingBeforeDead();
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.Instance.stateType != PlayerStateType.WillDead)
            return;

        if (stateInfo.normalizedTime > 1.0f)
        {
        }
    }
}
