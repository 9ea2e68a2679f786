/*
 * A jump-state component. Each time it is enabled, it sets the player's upward speed, horizontal
 * jump speed and gravity curves, provided the player has jumped at most twice.
 */
using UnityEngine;

public class PlayerJumpNew : MonoBehaviour {
	public float jumpSpeed;//跳跃的速度是一个恒定的数值
	public float jumpHorizontalSpeed;
	public bool isMoveZWithPlayerForward;//水平移速度和角色的方向有关，随着角色朝向变化
	public AnimationCurve PlayerGravityCureDown;
	public AnimationCurve PlayerGravityCureUp;
	public bool IsSecondJump;

	// Use this for initialization
	void Start () {
	

	}

	void OnEnable(){
		Player.Instance.isGround = false;
		if(Player.Instance.jumpCount <= 2 ){
			Player.Instance.curSpeedY = jumpSpeed;
			if(isMoveZWithPlayerForward){
				// Facing left flips the sign of the horizontal speed; with
				// isMoveZWithPlayerForward off, the speed is used as is.
				Player.Instance.jumpMoveZ = Player.Instance.isLookRight?jumpHorizontalSpeed:-jumpHorizontalSpeed;
			}else{
				Player.Instance.jumpMoveZ = jumpHorizontalSpeed;
			}
			if(IsSecondJump){
				Player.Instance.isGravity = false;
			}
			Player.Instance.gravityCureDown = PlayerGravityCureDown;
		Player.Instance.gravityCureUp = PlayerGravityCureUp;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
