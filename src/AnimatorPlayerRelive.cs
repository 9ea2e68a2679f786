using UnityEngine;

/// <summary>
/// 玩家复活动作节点
/// </summary>
public class AnimatorPlayerRelive : StateMachineBehaviour
{
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The revive sound and effect are optional and only used if they are assigned.
        Player.Instance.stateType = PlayerStateType.Relive;

        if (Player.Instance.ReviveAudioClip != null)
        {
            SoundManager.self.SetPlaySpeakAC(Player.Instance.ReviveAudioClip);
        }

        if (Player.Instance.ReviveEffectObj != null)
        {
            ResourcePool.Instance.Spawn(Player.Instance.ReviveEffectObj, Player.Instance.curTransform.position, Quaternion.identity);
        }
    }

    // OnStateUpdate is called right after Animator.OnAnimatorMove(). Code that processes and affects root motion should be implemented here
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Enemies are notified only after the revive clip has fully finished.
        if(stateInfo.normalizedTime > 1)
        {
            Player.Instance.SetAnimation(PlayerStateType.Move);
            LevelManger.Instance.NoticeEnemy(false);
        }
    }
}
