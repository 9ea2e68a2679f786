/*
 * On enable, turns each listed AudioSource's object on or off to match the global sound switch.
 */
using UnityEngine;

public class CloseAllAudioClip : MonoBehaviour {
	public AudioSource[] SceneAudioSources;
	void OnEnable(){
		for (int i = 0; i < SceneAudioSources.Length; i++)
		{
			SceneAudioSources[i].gameObject.SetActive(SoundManager.self.beAllSoundPlay);
		}
	}
}
