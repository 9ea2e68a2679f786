using UnityEngine;

/// <summary>
/// Enabled on a bullet in the flying-shoot mode, where the camera scrolls: the bullet is carried
/// along z at the camera's speed on top of its own flight.
/// </summary>
public class BulletMoveWithCamera : MonoBehaviour
{
    void Update()
    {
        transform.Translate(Vector3.forward * CameraManager.Instance.flyShootSpeed * Time.deltaTime, Space.World);
    }
}
