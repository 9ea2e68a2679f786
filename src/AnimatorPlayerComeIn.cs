/*
 * Runs the entry state. On enter it shows the body, starts the entry voice, camera and skill
 * object when each is set, and resets jumps. Once the clip ends, it sets Version's finished flag
 * and calls LookAllEnemy. It then picks the game mode on the first run and goes to UpSky, Move or
 * Stand.
 */
using UnityEngine;

public class AnimatorPlayerComeIn  : StateMachineBehaviour{
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		Player.Instance.stateType = PlayerStateType.ComeIn;
		Player.Instance.SetBody (true);

		if (Player.Instance.ComeStartAudioClip != null) {
			SoundManager.self.SetPlaySpeakAC (Player.Instance.ComeStartAudioClip);
		}
		if (Player.Instance.ComeInCameraTF != null) {
			Player.Instance.ComeInCameraTF.gameObject.SetActive (true);
		}
		Player.Instance.jumpCount = 0;
		if(Player.Instance.CominSkill!=null){
			Player.Instance.CominSkill.gameObject.SetActive (true);
		}
	}

	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if(stateInfo.normalizedTime > 1){
			Singleton<Version>.mInstance.hadFilishComein = true;
			LevelManger.Instance.LookAllEnemy();
			// Mode is chosen once per init: a negative selectChapterI gives Attack; otherwise the
			// chapter's IsRacingMode picks FlyShoot over Attack. Clearing IsInit makes later
			// finishes reuse curGameMode.
			if(Player.Instance.IsInit){
				if (DataManager.Instance.selectChapterI<0) {
					LevelManger.Instance.curGameMode = GameMode.Attack;
				} else if (LevelManger.Instance.levelInfors [DataManager.Instance.selectChapterI].IsRacingMode) {
					LevelManger.Instance.curGameMode = GameMode.FlyShoot;
				} else {
					LevelManger.Instance.curGameMode = GameMode.Attack;
				}
				Player.Instance.IsInit = false;
			}
			if(LevelManger.Instance.curGameMode == GameMode.Attack){
				if (Player.Instance.isHaveUpSky) {
					animator.Play ("UpSky");
				} else {
					Player.Instance.SetAnimation (PlayerStateType.Move);
				}
			}else{
				Player.Instance.SetAnimation (PlayerStateType.Stand);
			}

			// The flag is cleared first, so the tip and the save scheduled three seconds later
			// happen once even though this runs every finished frame.
			if (DataManager.Instance.isCanSetPetTip) {
				DataManager.Instance.isCanSetPetTip = false;
				Singleton<UIManager>.mInstance.panelGame.SetPetTime();	
				Tool.SetCoroutine (DDOLSingleton<CoroutineController>.mInstance,  () => {
					DataManager.Instance.isNoHpChangePet = true;
					DataManager.Instance.SetSaveData ();
					DataManager.Instance.SetEndTeach ();
					return;
				},3f, true);
			}
		}else{
			// While the clip is still playing, the finished flag is held false.
			Singleton<Version>.mInstance.hadFilishComein = false;
		}
	}
}
