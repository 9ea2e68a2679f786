/*
 * Drives one- and two-stage jumps through JumpUpN, JumpFlyN and JumpDown, with N taken from
 * jumpCount. The rising state handles landing, a queued second jump, the switch to falling, and a
 * hover while gravity is off. Landing plays JumpDown with a sound and a small forward nudge.
 * JumpDown's end resets the counters and picks the next state by game mode. Gravity follows
 * separate rise and fall curves timed from state entry.
 */
using UnityEngine;

public class AnimatorPlayerJump : StateMachineBehaviour {

	public AudioClip DropGroundAudio;

	private NormalSkill playerJumpUp;
	/// <summary>
	/// Hover timer for the second jump while gravity is off, compared with the player's jump1FlyTm.
	/// </summary>
	private float jump1FlyTm=0;
	/// <summary>
	/// Both gravity curves are evaluated at the seconds elapsed since this time.
	/// </summary>
	private float startCureTm = 0;
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		Player.Instance.stateType = PlayerStateType.Jump;
		// The jump object comes from index jumpCount-1, so JumpUp1 uses element 0 and JumpUp2
		// element 1; jumpCount must be at least 1 here.
		if (stateInfo.IsName ("JumpUp" + Player.Instance.jumpCount)) {
			// Cleared so that a landing counts only after an airborne frame sets it again.
			Player.Instance.IsPlayerAlreadUp = false;
			playerJumpUp = Player.Instance.playerJumpUp [Player.Instance.jumpCount - 1];
			playerJumpUp.gameObject.SetActive (true);
		}
		jump1FlyTm = 0;
		startCureTm = Time.time;
		Player.Instance.curGravity = Player.Instance.gravity;
	}

	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if(Player.Instance.stateType!=PlayerStateType.Jump){
			return;
		}
		if (stateInfo.IsName ("JumpUp" + Player.Instance.jumpCount)) {
			if (Player.Instance.isGround) {
				if (Player.Instance.IsPlayerAlreadUp) {
					if (Player.Instance.jumpMoveZ != 0) {
						Player.Instance.jumpMoveZ = 0;
					}
					Player.Instance.isGravity = true;
					Player.Instance.PlayAnimation ("JumpDown");
					Player.Instance.curSpeedY = 0;
					SoundManager.self.SetEffectAC (DropGroundAudio);
					Player.Instance.CurJumpAttack = 0;
					// Casts forward from the hand point over the controller radius plus half the
					// absolute x scale. If nothing on these layers is hit, the player moves 0.5
					// along z with the sign of the x scale; e.g. scale -1 gives -0.5.
					if (!Physics.Raycast (new Ray (Player.Instance.HandPoint.position, Player.Instance.curTransform.forward), Player.Instance.characterControllerRadius + Mathf.Abs (animator.transform.localScale.x) * 0.5f
						, ConstData.GroundLayerMask | ConstData.DefaultLayerMask | ConstData.BoardLayerMask | ConstData.VehicleLayerMask | ConstData.ShieldLayerMask)) {
						Tool.SetPositionZ (Player.Instance.curTransform, Player.Instance.curTransform.position.z + Mathf.Sign (animator.transform.localScale.x) * 0.5f);
					}
				}
			} else {
				if(!Player.Instance.IsPlayerAlreadUp){
					Player.Instance.IsPlayerAlreadUp = true;
				}
				// On the first jump, once vertical speed drops to zero, a queued press starts
				// JumpUp2. Otherwise, with gravity on, the player switches to JumpFly0.
				if (Player.Instance.jumpCount == 1) {
					if (Player.Instance.curSpeedY <= 0) {
					
						if (Player.Instance.jumpMoveZ != 0) {
							Player.Instance.jumpMoveZ = 0;
						}
					
						if (Player.Instance.isNextJump) {
							Player.Instance.jumpCount++;
							Player.Instance.PlayAnimation ("JumpUp" + Player.Instance.jumpCount);
							Player.Instance.isNextJump = false;
						} else if (Player.Instance.isGravity) {
							Player.Instance.PlayAnimation ("JumpFly" + (Player.Instance.jumpCount - 1));
							if (playerJumpUp.gameObject.activeSelf) {
								playerJumpUp.gameObject.SetActive (false);
							}
						}
					}
				} else if (Player.Instance.jumpCount == 2) {
					if (Player.Instance.isGravity) {
						if (Player.Instance.CurSpeedY <= 0) {
							Player.Instance.PlayAnimation ("JumpFly" + (Player.Instance.jumpCount - 1));
							if (playerJumpUp.gameObject.activeSelf) {
								playerJumpUp.gameObject.SetActive (false);
							}
						}
					} else 
					{
						// Gravity off on the second jump means hovering: deltaTime accumulates
						// until jump1FlyTm is reached. Then z movement stops and gravity resumes,
						// letting the branch above switch to falling.
						if (jump1FlyTm >= Player.Instance.jump1FlyTm) 
						{
							Player.Instance.jumpMoveZ = 0;
							Player.Instance.isGravity = true;
						} else 
						{
							jump1FlyTm += Time.deltaTime;
						}
					}
				}
			}
			// Rising gravity is the base gravity times the curve at time since entry; e.g. curve
			// 0.5 with gravity 20 gives 10.
			Player.Instance.curGravity = Player.Instance.gravityCureUp.Evaluate (Time.time-startCureTm) * Player.Instance.gravity;
		}

		// The fall state for the current count: JumpFly0 after one jump, JumpFly1 after two.
		if (stateInfo.IsName ("JumpFly" + (Player.Instance.jumpCount-1))&&!Player.Instance.isGround) {

			// Only a first jump can chain here, and only when IsCanJumpAttack allows it and a
			// press is queued.
			if(Player.Instance.jumpCount==1&&Player.Instance.IsCanJumpAttack()&&Player.Instance.isNextJump){
				Player.Instance.jumpCount++;
				Player.Instance.PlayAnimation ("JumpUp" + Player.Instance.jumpCount);
				Player.Instance.isNextJump = false;
			}
			
			Player.Instance.curGravity = Player.Instance.gravityCureDown.Evaluate (Time.time-startCureTm) * Player.Instance.gravity;
		}

		// Landing from the fall needs ground contact, vertical speed of 0.1 or less, and an
		// earlier airborne frame.
		if (stateInfo.IsName ("JumpFly" + (Player.Instance.jumpCount-1)) && Player.Instance.isGround && Player.Instance.CurSpeedY <= 0.1f
			&& !stateInfo.IsName ("JumpDown") && Player.Instance.IsPlayerAlreadUp) {
			Player.Instance.PlayAnimation ("JumpDown");
			Player.Instance.CurJumpAttack = 0;
			SoundManager.self.SetEffectAC (DropGroundAudio);
			
			if (!Physics.Raycast (new Ray (Player.Instance.HandPoint.position, Player.Instance.curTransform.forward), Player.Instance.characterControllerRadius + Mathf.Abs (animator.transform.localScale.x) * 0.5f
			                      , ConstData.GroundLayerMask | ConstData.DefaultLayerMask | ConstData.BoardLayerMask | ConstData.VehicleLayerMask | ConstData.ShieldLayerMask)) {
				Tool.SetPositionZ (Player.Instance.curTransform, Player.Instance.curTransform.position.z + Mathf.Sign (animator.transform.localScale.x) * 0.5f);
			}
		}

		if(stateInfo.IsName("JumpDown")){
			if(stateInfo.normalizedTime >1){
				// Attack mode returns to Move; otherwise a bridge gives RaceRun and anything else
				// Stand, and all jump counters are zeroed.
				if(LevelManger.Instance.curGameMode == GameMode.Attack){
					Player.Instance.SetAnimation (PlayerStateType.Move);
				}else if(Player.Instance.isOnBridge){
					Player.Instance.SetAnimation (PlayerStateType.RaceRun);
				}else{
					Player.Instance.SetAnimation (PlayerStateType.Stand);
				}
				Player.Instance.jumpCount = 0;
				Player.Instance.curJumpAtkTime = 0;
				Player.Instance.CurJumpAttack = 0;
				Player.Instance.SetDodgeActionEnd ();
			}
			
		}
	}

	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		// Exit stops leftover z movement and hides the jump object however the state was left.
		if(Player.Instance.jumpMoveZ!=0){
			Player.Instance.jumpMoveZ = 0;
		}
		if (playerJumpUp != null) {
			playerJumpUp.gameObject.SetActive (false);
		}
	}
}
