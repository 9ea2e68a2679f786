using UnityEngine;

/// <summary>
/// 玩家开门
/// </summary>
public class AnimatorPlayerOpenDoor : StateMachineBehaviour
{
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The door skill object is optional. It is only turned on or off if one is assigned.
        Player.Instance.stateType = PlayerStateType.OpenDoor;
        if (Player.Instance.OpenDoorSkill)
        {
            Player.Instance.OpenDoorSkill.gameObject.SetActive(true);
        }

        if(Player.Instance.organTf.isStartAnimaPlayAudio)
        {
            SoundManager.self.SetEffectAC(Player.Instance.organTf.kaiGuanAudio);
        }
    }

    // OnStateUpdate is called right after Animator.OnAnimatorMove(). Code that processes and affects root motion should be implemented here
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.Instance.stateType != PlayerStateType.OpenDoor)
            return;

        // Once the clip finishes, the door mechanism is triggered and control returns to movement.
        if (stateInfo.normalizedTime >= 1)
        {
            Player.Instance.SetAnimation(PlayerStateType.Move);
            animator.speed = 1f;
            Player.Instance.organTf.SetOrganActive();
            if (Player.Instance.OpenDoorSkill)
            {
                Player.Instance.OpenDoorSkill.gameObject.SetActive(false);
            }
		}
    }
}
