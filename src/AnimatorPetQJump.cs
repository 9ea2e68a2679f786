using UnityEngine;

public class AnimatorPetQJump : StateMachineBehaviour
{

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		Pet.Instance.stateType = PetStateType.Jump;
	}
	
    //OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// Skips the update once Pet has already switched to another state, so Down is not
		// requested again.
		if(Pet.Instance.stateType != PetStateType.Jump)
			return;

		// Reads Pet.animaInfo, the layer 0 info that Pet.Update refreshes, rather than this
		// state's stateInfo.
		if(Pet.Instance.animaInfo.normalizedTime > 1 ){
			Pet.Instance.SetAnimation(PetStateType.Down);
		}
	}
}
