/*
 * Drives the vehicle's entry. Entering the state shows the start camera. Each update eases the
 * vehicle along z toward the player birth point. Once it is within 0.1, it snaps there, marks
 * itself initialised, switches to the Start animation and gives the camera a new moving target.
 * Both callbacks do nothing once Vehicle.Instance.isInit is true.
 */
using UnityEngine;

public class AnimatorVehicleComeIn : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!Vehicle.Instance.isInit)
        {
            Vehicle.Instance.StartCamera.gameObject.SetActive(true);
        }

    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!Vehicle.Instance.isInit)
        {
            Vector3 pos = Vehicle.Instance.thisTF.position;
            if (Mathf.Abs(pos.z - SceneManager.Instance.playerBitthPoint.position.z) < 0.1f)
            {
                Vehicle.Instance.isInit = true;
                Vehicle.Instance.SetAnimation(VehicleStateType.Start);
                Vehicle.Instance.thisTF.position = SceneManager.Instance.playerBitthPoint.position;
                Transform tfTargetMove = new GameObject("TargetMove").transform;
                // The target sits ahead by (0.5 - initPositionOfScreen) times the camera view; for
                // example 0.3 with a view of 20 gives 4 units along z.
                float targetDisZ = (0.5f - Vehicle.Instance.initPositionOfScreen) * CameraManager.Instance.GetCameraView();
                tfTargetMove.position = Vehicle.Instance.thisTF.position + new Vector3(0, 0, targetDisZ);
                tfTargetMove.gameObject.AddComponent<TargetMove>();
                CameraManager.Instance.SetTargetMove(tfTargetMove);
            }
            else
            {
                // The lerp factor is speed * deltaTime, so each frame covers a fraction of the
                // remaining gap and the vehicle slows as it nears; speed 6 at 60 fps closes 0.1 of
                // the gap.
                Vehicle.Instance.thisTF.position = Vector3.Lerp(Vehicle.Instance.thisTF.position, new Vector3(Vehicle.Instance.thisTF.position.x, Vehicle.Instance.thisTF.position.y, SceneManager.Instance.playerBitthPoint.position.z), Vehicle.Instance.speed * Time.deltaTime);
            }
        }
    }
}
