/*
 * Moves the player through the bind states stored on the shared Player singleton. BindStart
 * switches to BindFlyState when airborne, and BindFlyState caches a Gijiela follow point and plays
 * Binding. Binding pins the player to that point and records why the player was released. BindDrop
 * reads that reason on landing to pick BindOver, BindDivorce or death.
 */
using UnityEngine;

public class AnimatorPlayerBind : StateMachineBehaviour {

	/// <summary>
	/// Read in BindFlyState and copied to the player's position on every Binding update, so
	/// BindFlyState has to run before Binding.
	/// </summary>
	private Transform GiJiLaMouth;
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		// OnStateUpdate returns early for any other state type, so marking the player as bound
		// here is what lets it run.
		Player.Instance.stateType = PlayerStateType.Bind;
	}
	/// <summary>
	/// Written in Binding and read in BindDrop; it is not reset on enter.
	/// </summary>
	private int divorceType = 0;//离婚类型 -1-死亡离婚 0-正常结束 1-未吃完
	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if(Player.Instance.stateType != PlayerStateType.Bind){
			return;
		}

		if(stateInfo.IsName("BindStart")){//开始被套
			// On the ground, BindStart gets no transition from this code.
			if(!Player.Instance.isGround){
				Player.Instance.PlayAnimation ("BindFlyState");
				Player.Instance.SetMove (true);
			}
		}else if(stateInfo.IsName ("BindFlyState") && Player.Instance.curSpecialType == SpecialType.Bind){
			GiJiLaMouth = Player.Instance.curSpecialAttack.specialObj.GetComponent<Gijiela>().playerFollowPoint;
			Player.Instance.ChangeRotation (true);
			Player.Instance.PlayAnimation("Binding");
			if (!(bool)DataManager.Instance.isBeSwallow) {
				Singleton<UIManager>.mInstance.panelGame.SetGijielaSwallow ();	
			}
		}else if(stateInfo.IsName ("Binding")){
			// Overwritten on every bound frame and put back to 1 in OnStateExit.
			animator.speed = Player.Instance.specialAnimatorSpeed;
			if(Player.Instance.isSwordShow){
				Player.Instance.SetShowSword (false);
			}
			Player.Instance.curTransform.position = GiJiLaMouth.position;
			// isPlayerDivorce latches after the first match, so release is recorded once, checked
			// in order: death, timer expiry, then escape.
			if(!Player.Instance.isPlayerDivorce){
				if(Player.Instance.curHp <= 0){
					Player.Instance.isPlayerDivorce = true;
					Player.Instance.curSpecialAttack.specialObj.GetComponent<Gijiela>().EndSwallow();
					Player.Instance.SetPlayerGiJiLaDivorce ();
					if(!Player.Instance.isSwordShow){
						Player.Instance.SetShowSword (true);
					}
					divorceType = -1;
				}else if(Player.Instance.curSpecialStateContinueTm <= 0){
					Player.Instance.isPlayerDivorce = true;
					Player.Instance.curSpecialAttack.specialObj.GetComponent<Gijiela>().EndSwallow();
					Player.Instance.SetPlayerGiJiLaDivorce ();
					if(!Player.Instance.isSwordShow){
						Player.Instance.SetShowSword (true);
					}
					divorceType = 0;
				}else if(Player.Instance.CurMaxClickNum >= Player.Instance.curSpecialAttack.maxClickNum &&
					(Player.Instance.curSpecialAttack.continueTm - Player.Instance.curSpecialStateContinueTm) >= Player.Instance.curSpecialAttack.divorceMinTm){
					// Escape needs the click count to reach maxClickNum and elapsed bind time to
					// reach divorceMinTm; e.g. continueTm 5 with 3.5 remaining gives 1.5 elapsed.
					Player.Instance.isPlayerDivorce = true;
					Player.Instance.curSpecialAttack.specialObj.GetComponent<Gijiela>().EndSwallow();
					Player.Instance.SetPlayerGiJiLaDivorce ();
					if(!Player.Instance.isSwordShow){
						Player.Instance.SetShowSword (true);
					}
					divorceType = 1;
				}
			}
		}else if(stateInfo.IsName ("BindDrop")){
			// Waits for ground contact; the death value -1 falls to the else branch.
			if(Player.Instance.isGround){
				if(divorceType == 0){
					Player.Instance.PlayAnimation ("BindOver");
				}else if(divorceType == 1){
					Player.Instance.PlayAnimation ("BindDivorce");
				}else{
					Player.Instance.RemoveSpecialAttack ();
					Player.Instance.SetDead (true);
				}
			}
		}else if(stateInfo.IsName ("BindOver")){
			// BindOver and BindDivorce remove the special attack once their clip has played
			// through (normalizedTime at least 1).
			if(stateInfo.normalizedTime >= 1){
				Player.Instance.RemoveSpecialAttack ();
			}
		}else if(stateInfo.IsName ("BindDivorce")){
			if(stateInfo.normalizedTime >= 1){
				Player.Instance.RemoveSpecialAttack ();
			}
		}
	}

	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		animator.speed = 1f;
	}

}
