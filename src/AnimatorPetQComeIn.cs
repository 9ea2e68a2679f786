using UnityEngine;

public class AnimatorPetQComeIn : StateMachineBehaviour
{
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Pet.Instance.stateType = PetStateType.ComeIn;
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Strictly past 1, so Idle starts only after the clip has fully played once.
        if (stateInfo.normalizedTime > 1f)
        {
            Pet.Instance.SetAnimation(PetStateType.Idle);
        }
    }
}
