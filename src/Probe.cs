/*
 * Each frame turns this object toward the player with the y difference zeroed, so it only turns
 * horizontally.
 */
using UnityEngine;

public class Probe : MonoBehaviour
{
    private Transform thisTF;

	void Start ()
    {
        thisTF = transform;
	}
	
	void Update ()
    {
        if (Player.Instance)
        {
            thisTF.rotation = Quaternion.LookRotation(new Vector3
                (Player.Instance.curTransform.position.x - thisTF.position.x, 0, Player.Instance.curTransform.position.z - thisTF.position.z));
        }
    }
}
