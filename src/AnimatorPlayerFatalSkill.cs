/*
 * Runs the KO skill state. Entry enables the current KO skill object, lets each listed dynamic
 * building react within the skill radius, and shows the KO word. Update fires a one-time interrupt
 * and sets animator speed from a curve. It returns to Move once the skill object turns itself off.
 * Exit restores speed and hides the KO word when the game panel exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimatorPlayerFatalSkill : StateMachineBehaviour {
	
	private float ConstSpeedMoveTime = -1;

	private bool beInterrupt;
	private NormalSkill FatalSkill;

	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		Player.Instance.stateType = PlayerStateType.FatalSkill;
		FatalSkill = Player.Instance.curKOSkill.normalSkill;
		FatalSkill.gameObject.SetActive (true);
		//在使用技能检测能否破坏建筑物
		beInterrupt = false;

		// Looping over a copy keeps the loop intact if DestoryBuilding changes dynamicBuildings.
		List<DynamicBuilding> tmp = new List<DynamicBuilding> (Player.Instance.dynamicBuildings);
		for (int i = 0; i < tmp.Count; i++) 
		{
			tmp[i].DestoryBuilding(FatalSkill.skillRadius);
		}
		tmp.Clear ();

		Singleton<UIManager>.mInstance.panelGame.KOWord ();
	}
	
	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if (!stateInfo.IsName ("FatalSkill")) {
			return;
		}

		// interruptAnima is a normalized-time threshold; with 0.4 the interrupt fires on the first
		// update past 40% of the clip, and 0 or less disables it. beInterrupt limits it to once
		// per entry.
		if(!beInterrupt && Player.Instance.curKOSkill.normalSkill.interruptAnima > 0 && Player.Instance.curKOSkill.normalSkill.interruptAnima < stateInfo.normalizedTime){
			beInterrupt = true;
			Player.Instance.SetInterrupt (Player.Instance.curKOSkill.normalSkill.interruptTime, true);
		}

		animator.speed = Player.Instance.curKOSkill.normalSkill.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
		// The skill object switching itself off ends the state.
		if (!FatalSkill.gameObject.activeSelf) {
			Player.Instance.SetAnimation (PlayerStateType.Move);
			if (SceneManager.Instance.isMustRecoverToPet) {
				Singleton<UIManager>.mInstance.panelGame.SetChangePlayer (false);
				SceneManager.Instance.isMustRecoverToPet = false;
			}
			if (LevelManger.Instance.isCurUseFatalSkill) {
				LevelManger.Instance.isCurUseFatalSkill = false;
			}
		}
	}
	
	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		animator.speed = 1f;
		if (Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.GamePanel) != null) {
			Singleton<UIManager>.mInstance.panelGame.HideKoWorld ();	
		}
	}
}
