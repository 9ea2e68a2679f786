/*
 * A trigger volume with two modes. In one it costs the player HpMutipleNum health and respawns
 * them at the vehicle's player point with a BlackHole effect; in the other it fails the level when
 * a vehicle enters.
 */
using UnityEngine;
public class BoardTriggle : MonoBehaviour {

	public bool isStopPlayer;
	public float HpMutipleNum;
	public GameObject BlackHole;

	void OnTriggerEnter(Collider other){
		if(isStopPlayer){
			if(other.CompareTag("Player")){
				Player.Instance.SetAddHp(-(int)HpMutipleNum);
				Player.Instance.SetBody(false);
				// The body stays hidden until this callback runs 0.1 s later, after the teleport.
				Tool.SetCoroutine(this,()=>{
					ResourcePool.Instance.Spawn(BlackHole,Vehicle.Instance.getPlayerPoint(),Quaternion.identity);
					Player.Instance.curTransform.position = Vehicle.Instance.getPlayerPoint();
					Player.Instance.SetBody(true);
				},0.1f);
				
			}
		}else{
			if(other.CompareTag("Vehicle")){
				GameManager.Instance.gamestate = GameState.Failed;
				Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelFailure);
			}
		}
	}
}
