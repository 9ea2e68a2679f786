/*
 * On enable, plays ac through SoundManager as speech or as an effect according to audioType; a
 * null clip is skipped.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour {

	public AudioType audioType;
	public AudioClip ac;
	void OnEnable(){
		if(ac == null){
			return;
		}
		switch(audioType){
			case AudioType.Speak:
				SoundManager.self.SetPlaySpeakAC(ac);
				break;
			case AudioType.Effect:
				SoundManager.self.SetEffectAC(ac);
				break;
			default:
				Debug.Log("记得选择audioType");
				break;
		}
	}
}
