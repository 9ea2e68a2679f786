/*
 * Entering this state runs no code and leaves stateType unchanged.
 */
using UnityEngine;

public class AnimatorPlayerControlled : StateMachineBehaviour {

	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
	}
}
