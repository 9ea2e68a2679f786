/*
 * Runs the chain of air attacks named JumpAttack plus CurJumpAttack, and a JumpAttackDown landing
 * state. Entry turns gravity off and takes the attack from Jumpattacks. For attacks flagged
 * beJumpDownGround, it applies a down-and-forward force with gravity back on. When the attack
 * object turns itself off, update chains the next attack, lands after the last one, or ends back
 * at Move or Jump. A pending skill takes priority.
 */
using UnityEngine;

public class AnimatorPlayerJumpAttack : StateMachineBehaviour {

	private bool isattack;

	private bool beInterrupt;
	private NormalSkill curAttack ;
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		isattack = false;
		Player.Instance.isGravity = false;
		Player.Instance.stateType = PlayerStateType.JumpAttack;
		curAttack = Player.Instance.Jumpattacks[Player.Instance.CurJumpAttack];
		// The landing state keeps the current attack entry but does not enable its object again.
		if(!stateInfo.IsName("JumpAttackDown")){
			curAttack.gameObject.SetActive (true);
		}

		if(curAttack.beJumpDownGround){
			// Force is downSpeed straight down plus frontSpeed along the facing; e.g. 10 and 3
			// facing +z give (0,-10,3).
			Player.Instance.AddForce (Vector3.down * curAttack.downSpeed + Player.Instance.curTransform.forward * curAttack.frontSpeed);
			Player.Instance.isGravity = true;
		}
		beInterrupt = false;
	}

	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		
		if(Player.Instance.stateType != PlayerStateType.JumpAttack){
			return;
		}

		
		if(stateInfo.IsName("JumpAttackDown")){
			// After the landing clip, speed and force are cleared and every jump and combo counter
			// resets before Move.
			if(stateInfo.normalizedTime > 1){
				Player.Instance.CurSpeedZ   = 0;
				Player.Instance.AddForce (Vector3.zero);
				Player.Instance.AfterJumpAttack = true;
				Player.Instance.isGravity = true;
				Player.Instance.CurJumpAttack = 0;
				Player.Instance.jumpCount = 0;
				Player.Instance.curJumpAtkTime = 0;

				Player.Instance.SetAnimation (PlayerStateType.Move);
				Player.Instance.SetDodgeActionEnd ();
			}
		}else if(stateInfo.IsName("JumpAttack"+Player.Instance.CurJumpAttack)) {

			if(curAttack.beJumpDownGround){
				if (!Player.Instance.isGround) {
					Player.Instance.DoForceMove ();
				}else{
					Player.Instance.isGravity = true;
				}
			}

			// The attack object deactivating itself marks the end of that hit; only then is the
			// next step chosen.
			if (!curAttack.gameObject.activeSelf) {
				if (!Player.Instance.willDoSkill) {
					Player.Instance.curJumpAtkTime = Player.Instance.AttackBreakTime;
					// A queued attack press advances to the next Jumpattacks entry.
					if(Player.Instance.willJumpAttack){
						Player.Instance.CurJumpAttack ++;
						Player.Instance.SetAnimation (PlayerStateType.JumpAttack);
						Player.Instance.willJumpAttack = false;
					}else if(Player.Instance.CurJumpAttack == Player.Instance.Jumpattacks.Length-1){
						if(Player.Instance.isGround){
							Player.Instance.PlayAnimation ("JumpAttackDown");
						}
					}else{
						// Ending mid-chain: on the ground the combo resets and Move follows; in
						// the air the counters stay and Jump takes over.
						Player.Instance.jumpCount = 0;
						Player.Instance.CurSpeedZ = 0;
						Player.Instance.AfterJumpAttack = true;
						Player.Instance.isGravity = true;
						
						if(Player.Instance.isGround){
							Player.Instance.CurJumpAttack = 0;
							Player.Instance.curJumpAtkTime = 0;
							Player.Instance.SetAnimation (PlayerStateType.Move);
							Player.Instance.SetDodgeActionEnd ();
						}else{
							Player.Instance.SetAnimation (PlayerStateType.Jump);
						}
					}
				} else {
					Player.Instance.SetSkill (Player.Instance.CurSkill);
				}
			}
		}
	}
}
