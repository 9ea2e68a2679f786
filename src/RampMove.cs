/*
 * When a Vehicle-tagged collider enters this trigger, switches the camera to this component's move
 * type and tilt angle.
 */
using UnityEngine;

public class RampMove:MonoBehaviour
{
    public ShootCameraMoveType cameraMoveType;
    public float TiltAngle;
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Vehicle"))
        {
            CameraManager.Instance.SetCameraMoveType(cameraMoveType,TiltAngle);
        }
    }
}
