/*
 * Picks a fixed-speed material scroll for each axis from the sign of either the player's movement
 * or the camera's movement. It passes the result to the sibling ChangeMaterialOffest component,
 * but only when the pair of values has changed.
 */
using UnityEngine;

public class BgMoveWithPlayer : MonoBehaviour {


	public enum moveWithType
	{
		withPlayer = 0,
		withCamera = 1,
	}
	public moveWithType moveType;
	ChangeMaterialOffest changeMaterialOffest;
	public float BgMoveZ;
	public float BgMoveY;
	float moveZ;
	float moveY;
	float oriMZ = 0,oriMY = 0;
	bool curIsBgMove = true;
	// Use this for initialization
	void Awake () {
		changeMaterialOffest = GetComponent<ChangeMaterialOffest>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Player.Instance == null || CameraManager.Instance == null){
			return;
		}

		if(moveType == moveWithType.withPlayer){
			// Only the sign counts: any positive z gives +BgMoveZ, any negative z gives -BgMoveZ,
			// and an exact zero is set to 0 just below.
			moveZ = (Player.Instance.getMoveV3().z > 0)? BgMoveZ : -BgMoveZ;
			moveY = (Player.Instance.getMoveV3().y > 0)? BgMoveY : -BgMoveY;
			if(Player.Instance.getMoveV3().z == 0){
				moveZ = 0;
			}
			if(Player.Instance.getMoveV3().y == 0){
				moveY = 0;
			}
		}else{
			moveZ = (CameraManager.Instance.curMoveV3.z > 0)? BgMoveZ : -BgMoveZ;
			moveY = (CameraManager.Instance.curMoveV3.y > 0)? BgMoveY : -BgMoveY;
			// In camera mode, horizontal scrolling also stops whenever the player's own z movement
			// is zero.
			if(CameraManager.Instance.curMoveV3.z == 0 || Player.Instance.getMoveV3().z == 0){
				moveZ = 0;
			}
			if(CameraManager.Instance.curMoveV3.y == 0){
				moveY = 0;
			}
		}

		// The last pair sent is cached, so setMove runs only when the direction changes.
		if(oriMZ != moveZ || oriMY != moveY){
			changeMaterialOffest.setMove(moveZ,moveY);
			oriMZ = moveZ;
			oriMY = moveY;
		}
	}
}
