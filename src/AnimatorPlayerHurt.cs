/*
 * Plays a hurt reaction. Entry plays the forward or other hurt voice when at least two clips
 * exist, stops forward speed on the ground and turns gravity on. Each update clears the attack
 * combo and applies forced movement. At the clip's end, Hurt2 and Hurt3 lead to WakeUp without a
 * pet, other cases go to StateI/Move, and the hurt type resets.
 */
using UnityEngine;

public class AnimatorPlayerHurt : StateMachineBehaviour {

	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		Player.Instance.stateType = PlayerStateType.Hurt;
		if(Player.Instance.HurtAudioClips.Length>1)
		{
			if (Player.Instance.CurHurtType == HurtType.Forward) {
				SoundManager.self.SetPlaySpeakAC (Player.Instance.HurtAudioClips[0]);
			} else {
				SoundManager.self.SetPlaySpeakAC (Player.Instance.HurtAudioClips[1]);
			}
		}
		if(Player.Instance.isGround){
			Player.Instance.CurSpeedZ = 0;
		}
		Player.Instance.isGravity = true;
	}

	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if (Player.Instance.stateType != PlayerStateType.Hurt) {
			return;
		}

		if(Player.Instance.CurAttack != 0){
			Player.Instance.CurAttack = 0;
		}

		Player.Instance.DoForceMove ();

		if(stateInfo.normalizedTime > 1){
			if (stateInfo.IsName ("Hurt3")||stateInfo.IsName ("Hurt2")) {
				if(!LevelManger.Instance.CurIsUsePet){
					Player.Instance.SetAnimation (PlayerStateType.WakeUp);
				}else{
					Player.Instance.SetAnimation ("StateI",PlayerStateType.Move);
				}
			} else {
				Player.Instance.SetAnimation ("StateI",PlayerStateType.Move);
			}
			Player.Instance.CurHurtType = HurtType.None;
		}
	}
}
