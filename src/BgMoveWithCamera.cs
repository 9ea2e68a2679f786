/*
 * Each frame shifts the object's local y by the negated camera movement y times bgMoveY, which
 * scrolls it as a parallax layer.
 */
using UnityEngine;

public class BgMoveWithCamera : MonoBehaviour {
	
	float moveY;
	public float bgMoveY = 1;
	Vector3 initLocalV3;
	// Use this for initialization
	void Start () {
		initLocalV3 = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		bgMove ();
	}

	void bgMove(){
		if(CameraManager.Instance == null){
			return;
		}
		// For example, with curMoveV3.y at 0.2 and bgMoveY at 0.5, the object moves down 0.1.
		moveY = -CameraManager.Instance.curMoveV3.y;
		transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y + moveY*bgMoveY,transform.localPosition.z);
	}
}
