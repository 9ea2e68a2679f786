/*
 * On enable, plays Open on every organ animation when isClose is set and the player is at the
 * organ position. It plays Close when isClose is clear and the player is not there. Each time it
 * sounds kaiGuanAudio unless isStartAnimaPlayAudio is set.
 */
using UnityEngine;

public class SetKaiGuanOpen : MonoBehaviour {
	
	public bool isClose;
	void OnEnable(){
		if(Player.Instance.organTf.isHaveAnima){
			if(Player.Instance.isOrganPosition){
				if(isClose){
					for (int i = 0; i < Player.Instance.organTf.organAnimas.Length; i++)
					{
						Player.Instance.organTf.organAnimas[i].Play("Open");
					}
					if(!Player.Instance.organTf.isStartAnimaPlayAudio){
						SoundManager.self.SetEffectAC(Player.Instance.organTf.kaiGuanAudio);
					}
				}
			}else{
				if(!isClose){
					for (int i = 0; i < Player.Instance.organTf.organAnimas.Length; i++)
					{
						Player.Instance.organTf.organAnimas[i].Play("Close");
					}
					if(!Player.Instance.organTf.isStartAnimaPlayAudio){
						SoundManager.self.SetEffectAC(Player.Instance.organTf.kaiGuanAudio);
					}
				}
			}
		}
	}

}
