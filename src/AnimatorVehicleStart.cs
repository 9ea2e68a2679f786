/*
 * Once the start animation has played past one full cycle, spawns the current player role and
 * switches the vehicle to Idle.
 */
using UnityEngine;

public class AnimatorVehicleStart : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // normalizedTime goes above 1 only after the first cycle ends; playing Idle then moves the
        // Animator out of this state.
        if (stateInfo.normalizedTime > 1)
        {
            SceneManager.Instance.InstatiateRole(DataManager.Instance.curPlayerI);
            Vehicle.Instance.SetAnimation(VehicleStateType.Idle);
        }
    }
}
