using UnityEngine;

public class AnimatorPetQDown : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// Mirrors the animator state into Pet so code outside the animator can branch on the pet's
		// current state.
		Pet.Instance.stateType = PetStateType.Down;
	}

    //OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// normalizedTime reaches 1 when the first loop of the clip ends, so the pet returns to
		// Idle once.
		if(stateInfo.normalizedTime >= 1)
		{
			Pet.Instance.SetAnimation(PetStateType.Idle);
			return;
		}
	}
}
