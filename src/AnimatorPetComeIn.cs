using UnityEngine;
using LCtrl;
public class AnimatorPetComeIn : StateMachineBehaviour {
  private PetSkill target;
  /// <summary>
  /// Caches the PetSkill on the animator's parent on first entry, so the animator must sit directly
  /// under that object.
  /// </summary>
  override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
    if (target == null) {
      target = animator.transform.parent.GetComponent<PetSkill>();
    }
  }

  // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
  override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

  }

  // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
  override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

  }

}
