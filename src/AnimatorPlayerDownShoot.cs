/*
 * Enables the down-shoot skill object on entry. Outside race mode, each update requests Shoot
 * straight away. Once normalizedTime exceeds 1, the state asks to return to Down.
 */
using UnityEngine;

public class AnimatorPlayerDownShoot : StateMachineBehaviour {

	private NormalSkill skill;
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		Player.Instance.stateType = PlayerStateType.DownShoot;
		skill = Player.Instance.shootSkills.downShoot;
		skill.gameObject.SetActive (true);
	}

	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if (!Player.Instance.isRaceModeDown) {
			Player.Instance.SetAnimation (PlayerStateType.Shoot);
		}
		if(stateInfo.normalizedTime > 1){
			Player.Instance.SetAnimation (PlayerStateType.Down);
		}
	}

	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
	}
}
