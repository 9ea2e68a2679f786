/*
 * Enables the jump-shoot skill on entry and returns to Jump once the clip passes its end. On each
 * update, a vehicle switches to Shoot and a bridge to RunShoot. Either case also clears the jump
 * count.
 */
using UnityEngine;

public class AnimatorPlayerJumpShoot : StateMachineBehaviour {

	private NormalSkill skill;
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		Player.Instance.stateType = PlayerStateType.JumpShoot;
		skill = Player.Instance.shootSkills.jumpShoot;
		skill.gameObject.SetActive (true);
	}

	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if(stateInfo.normalizedTime > 1){
			Player.Instance.SetAnimation (PlayerStateType.Jump);
		}

		if(Player.Instance.isOnVehicle){
			Player.Instance.SetAnimation(PlayerStateType.Shoot);
			Player.Instance.jumpCount = 0;
		}

		if(Player.Instance.isOnBridge){
			Player.Instance.SetAnimation(PlayerStateType.RunShoot);
			Player.Instance.jumpCount = 0;
		}
	}

	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
	}
}
