/*
 * Marks the player as CG1 on entry, then switches to Move on every update after the clip passes
 * its full length (normalizedTime above 1).
 */
using UnityEngine;

public class AnimatorPlayerCG1 : StateMachineBehaviour {

	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		Player.Instance.stateType = PlayerStateType.CG1;
	}

	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if(stateInfo.normalizedTime > 1){
			Player.Instance.SetAnimation (PlayerStateType.Move);
		}
	}

	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
	}
}
