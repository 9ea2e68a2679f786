/*
 * Scrolls the main texture offset at MoveX/MoveY units per second, optionally on unscaled time so
 * it keeps moving while Time.timeScale is 0.
 */
using UnityEngine;

public class ChangeMaterialOffest : MonoBehaviour {
	public float x;
	public float y;
	private Vector2 V2=Vector2.zero;
	private Renderer thisRenderer;
	public bool isIgnoreTimeScale;
	float MoveX;
	float MoveY;
	void Awake () {
		thisRenderer = GetComponent<Renderer> ();
		thisRenderer.material.mainTextureOffset = Vector2.zero;
	}
	/// <summary>
	/// Each enable resets the speed to the inspector x/y, dropping any setMove value, but the
	/// offset carries on from where it was.
	/// </summary>
	void OnEnable(){
		MoveX = x;
		MoveY = y;
	}
	void Update () {
		if (isIgnoreTimeScale) {
			V2 = new Vector2 (V2.x + MoveX * Time.unscaledDeltaTime, V2.y + MoveY * Time.unscaledDeltaTime);
		} else {
			V2 = new Vector2 (V2.x + MoveX * Time.deltaTime, V2.y + MoveY * Time.deltaTime);
		}
		// Pulls an axis back by one once it passes ±1; one correction per frame suffices unless a
		// single step exceeds one unit.
		if (V2.x > 1) {
			V2.x -= 1;
		} else if (V2.x < -1) {
			V2.x += 1;
		}
		if (V2.y > 1) {
			V2.y -= 1;
		} else if (V2.y < -1) {
			V2.y += 1;
		}
		thisRenderer.sharedMaterial.mainTextureOffset = V2;
	}
	public void setMove(float moveX,float moveY){
		MoveX = moveX;
		MoveY = moveY;
	}
}
