/*
 * Moves a camera target along with the vehicle. While the game runs and the vehicle can move and
 * is not about to die, the target copies the vehicle's rotation and advances at flyShootSpeed
 * times flyShootSpeedAddRate. It also matches the vehicle's height.
 */
using UnityEngine;

public class TargetMove : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        SetTFMove();
    }

    void SetTFMove()
    {
        if (GameManager.Instance.gamestate == GameState.GameRun)
        {
            if (!Vehicle.Instance.isWillDead && Vehicle.Instance.isCanMove)
            {
                transform.eulerAngles = Vehicle.Instance.thisTF.eulerAngles;
                // Translate works in local space, so after the rotation copy the target moves in
                // the vehicle's facing direction.
                transform.Translate(Vector3.forward * CameraManager.Instance.flyShootSpeed * CameraManager.Instance.flyShootSpeedAddRate * Time.deltaTime);

                Tool.SetPositionY(transform, Vehicle.Instance.thisTF.position.y);
            }
        }
    }
}
