/*
 * Puts the player in Dead. Without a pet in use it stops movement and pauses the game, and gravity
 * is forced on. When the clip ends, a death by HP leads to WillDead, or with a pet, to
 * SetChangePlayer(false) and marking the pet dead.
 */
using UnityEngine;

public class AnimatorPlayerDead : StateMachineBehaviour {

	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if(!LevelManger.Instance.CurIsUsePet){
			Player.Instance.SetMove (false);
			GameManager.Instance.gamestate = GameState.Pause;
		}
		Player.Instance.stateType = PlayerStateType.Dead;
		if(!Player.Instance.isGravity){
			Player.Instance.isGravity = true;
		}
		Player.Instance.jumpCount = 0;
	}

	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if(stateInfo.normalizedTime > 1){
			if (Player.Instance.BeDeadByHp) {
				if(!LevelManger.Instance.CurIsUsePet){
					Player.Instance.SetAnimation (PlayerStateType.WillDead);
				}else{
					Singleton<UIManager>.mInstance.panelGame.SetChangePlayer (false);
					LevelManger.Instance.isPetDead = true;
				}
			}
			// Clearing BeDeadByHp makes the follow-up run on the first finished update only.
			Player.Instance.BeDeadByHp = false;
		}
	}
}
