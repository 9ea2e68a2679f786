/*
 * Runs the high and low wall-climb states. Entry reads climb settings from ClimbWallPropertys,
 * using index 0 for ClimbWallHigh and index 1 for anything else. It then sets a climb velocity,
 * enables the climb skill object and turns gravity off. When either clip finishes, update restores
 * gravity, hides the object, returns to Move and removes the sokoban box. The sword stays hidden
 * during the climb and is shown again on exit.
 */
using UnityEngine;

public class AnimatorPlayerClimbWall : StateMachineBehaviour {


	private NormalSkill ClimbWallMove;
	private float highSpeedAdd;
	private float horizanSpeedAdd;
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		Player.Instance.stateType = PlayerStateType.ClimbWall;
		if(stateInfo.IsName("ClimbWallHigh")){
			ClimbWallMove = Player.Instance.ClimbWallPropertys [0].ClimbWallMove;
			highSpeedAdd = Player.Instance.ClimbWallPropertys [0].ClimbHighWallSpeedAdd;
			horizanSpeedAdd = Player.Instance.ClimbWallPropertys [0].ClimbHoriWallSpeedAdd;
		}else{
			ClimbWallMove = Player.Instance.ClimbWallPropertys [1].ClimbWallMove;
			highSpeedAdd = Player.Instance.ClimbWallPropertys [1].ClimbHighWallSpeedAdd;
			horizanSpeedAdd = Player.Instance.ClimbWallPropertys [1].ClimbHoriWallSpeedAdd;
		}

		// Vertical speed scales with the height left to climb; with a box top at 3, a stand height
		// of 1 and highSpeedAdd 2, y is (3-1)*2 = 4, x stays 0 and z is the horizontal add.
		Player.Instance.CurMoveClimbSpeed = new Vector3(0,(Player.Instance.SokobanBox.TheHighPointPos-Player.Instance.GetPlayerRealStandPos().y) * highSpeedAdd,horizanSpeedAdd);

		ClimbWallMove.gameObject.SetActive (true);
		Player.Instance.isGravity = false;
		if (Player.Instance.isSwordShow) {
			Player.Instance.SetShowSword (false);
		}
	}

	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		
		if(stateInfo.IsName("ClimbWallHigh")||stateInfo.IsName("ClimbWallLow")){
			if(Player.Instance.isSwordShow){
				Player.Instance.SetShowSword (false);
			}
			if(stateInfo.normalizedTime >= 1f)
			{
				Player.Instance.isGravity = true;
				// Hiding the climb object here relies on OnStateEnter having chosen it first.
				ClimbWallMove.gameObject.SetActive (false);
				Player.Instance.SetAnimation (PlayerStateType.Move);
				Player.Instance.SetRemoveSokobanBox ();
			}
		}

	}

	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){

		if(!Player.Instance.isSwordShow){
			Player.Instance.SetShowSword (true);
		}
	}
}
