/*
 * Animator callbacks for the run state; enter and update are both empty, so the state adds no
 * behaviour of its own.
 */
using UnityEngine;

public class AnimatorVehicleRun : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
	}
	
}
