/*
 * On enable, puts the object in one of two local poses: the original one when the player faces
 * within 90° of world +z, the left one otherwise; with no Player instance it stays unchanged.
 */
using UnityEngine;


public class ParticleMirror : MonoBehaviour
{
    public Vector3 origanlPt;
    public Vector3 origanlAngle;
    public Vector3 leftPt;
    public Vector3 leftAngle;
    private void OnEnable()
    {
        if (Player.Instance)
        {
            if (Vector3.Angle(Player.Instance.curTransform.forward, Vector3.forward) < 90)
            {
                transform.localPosition = origanlPt;
                transform.localEulerAngles = origanlAngle;
            }
            else
            {
                transform.localPosition = leftPt;
                transform.localEulerAngles = leftAngle;
            }
        }
    }
}
