/*
 * Tags the player as CG2 on entry and switches to Move on each update once normalizedTime exceeds
 * 1. The exit, move and IK callbacks are overridden with empty bodies.
 */
using UnityEngine;

public class AnimatorPlayerCG2 : StateMachineBehaviour {

	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		Player.Instance.stateType = PlayerStateType.CG2;
	}

	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if(stateInfo.normalizedTime > 1){
			Player.Instance.SetAnimation (PlayerStateType.Move);
		}
	}

	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
	}


	public override void OnStateMove (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
	}

	public override void OnStateIK (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
	}
}
