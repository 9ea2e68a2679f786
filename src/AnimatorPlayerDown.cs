/*
 * Holds Down only in race mode. Outside race mode, each update requests Stand at once. Once the
 * clip passes its end, race mode requests Down again and otherwise Stand.
 */
using UnityEngine;

public class AnimatorPlayerDown : StateMachineBehaviour {

	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		Player.Instance.stateType = PlayerStateType.Down;
	}

	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if (!Player.Instance.isRaceModeDown) {
			Player.Instance.SetAnimation (PlayerStateType.Stand);
		}
		if(stateInfo.normalizedTime > 1){
			if (Player.Instance.isRaceModeDown) {
				Player.Instance.SetAnimation (PlayerStateType.Down);
			} else {
				Player.Instance.SetAnimation (PlayerStateType.Stand);
			}
		}
	}

	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
	}
}
