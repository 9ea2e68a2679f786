using UnityEngine;

public class AnimatorPetQRun : StateMachineBehaviour
{

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		Pet.Instance.stateType = PetStateType.Run;
	}

    //OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

		// While chasing an enemy, the pet copies the player's facing. FlyToEnemy then moves it
		// along its own forward.
		if(Pet.Instance.IsSearchForEnemy)
		{
            Pet.Instance.curTransform.rotation = Player.Instance.curTransform.rotation;
			return;
		}
	}
}
