/*
 * Each frame copies the player's position onto this object, if a player instance exists.
 */
using UnityEngine;

public class SetListenerMoveWithPlayer : MonoBehaviour
{
	void Start ()
    {
	
	}
	
	void Update ()
    {
        if (Player.Instance != null)
        {
            transform.position = Player.Instance.curTransform.position;
        }
    }
}
