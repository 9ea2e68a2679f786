/*
 * On enable, places the object at an offset from the player and tweens it by a further offset.
 * Both offsets have their z scaled by the player's forward.z. While enabled, it can each frame
 * stop the tween and clamp z once the object nears the door on the side it moves toward.
 */
using UnityEngine;
using DG.Tweening;


public class DoMoveOnPlayer : MonoBehaviour {
	
	private Transform ThisTF;

	public Vector3 disPositionV3;
	public Vector3 addLocalMoveV3;

	public float time = 1;
	public bool isLoop;
	public LoopType _looptype = LoopType.Yoyo;
	public bool isUnscaled;
	public Ease ease;

	//判断方向
	private bool isMoveRight;


	//碰到门时停止
	public bool isStopMoveOut;

	[VisibilityWithBool("isStopMoveOut", true)]
	public float distanceWithDoor;

	void Awake()
	{
		ThisTF = transform;
	}

	void OnEnable()
	{

		// Scaling z by forward.z mirrors the offset when the player faces negative z: with
		// forward.z = -1 and z = 3, the object lands 3 units toward negative z.
		ThisTF.position = Player.Instance.transform.position + new Vector3 (disPositionV3.x, disPositionV3.y, 
		                                                                    disPositionV3.z * Player.Instance.transform.forward.z);

		var tempAdd = new Vector3 (addLocalMoveV3.x, addLocalMoveV3.y, addLocalMoveV3.z * Player.Instance.transform.forward.z);

		// The target is built from localPosition read after the world position was set, so the
		// added offset is in parent space.
		Tweener _move = ThisTF.DOLocalMove(ThisTF.localPosition + tempAdd, time, false).SetEase(ease);
		if(isLoop){
			_move.SetLoops(-1,_looptype);
		}
		if(isUnscaled){
			_move.SetUpdate(true);
		}

		// Direction is fixed once per enable, and StopMoveOut uses it to choose which door to
		// test.
		isMoveRight = Player.Instance.transform.forward.z > 0; 

	} 

	void Update () {

		StopMoveOut ();


	}



	void StopMoveOut(){
		if (isStopMoveOut) {
			// Moving right tests doorTFs[1] and clamps before it; moving left tests doorTFs[0] and
			// clamps after it. For a door at z = 10 and distanceWithDoor = 2, once |z - 10| <= 2
			// the tween is killed and z is set to 8.
			if(isMoveRight)
			{
				if(Mathf.Abs(ThisTF.position.z - LevelManger.Instance.doorTFs[1].position.z)<=distanceWithDoor)
				{
					ThisTF.DOKill();

					ThisTF.SetPositionZ(LevelManger.Instance.doorTFs[1].position.z - distanceWithDoor );
				}
			} else {
				
				if(Mathf.Abs(ThisTF.position.z - LevelManger.Instance.doorTFs[0].position.z)<=distanceWithDoor)
				{
					ThisTF.DOKill();
					ThisTF.SetPositionZ(LevelManger.Instance.doorTFs[0].position.z + distanceWithDoor );
				}			
			}
		}	
	}

	void OnDisable()
	{
		ThisTF.DOKill();
	}
}
