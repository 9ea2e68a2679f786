using UnityEngine;

public class AnimatorPetQIdle : StateMachineBehaviour
{

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// Only records the state. Idle has no exit of its own; Pet.CheckPossState handles leaving
		// Idle.
		Pet.Instance.stateType = PetStateType.Idle;
	}
	
    //OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		
	}
}
