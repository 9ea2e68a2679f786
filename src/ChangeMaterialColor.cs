/*
 * Cycles the _TintColor of this renderer's materials between colorA and colorB. Awake applies
 * colorA and starts a ramp toward colorB. Each Update adds a per-second step; when changeTm
 * passes, the colour snaps to the target, holds for that colour's stay time, then the target flips
 * and the step is recomputed. changeCD is the ramp length in seconds and must be nonzero.
 */
using UnityEngine;
public class ChangeMaterialColor : MonoBehaviour {
	public Color colorA;
	public float stayTmA;
	public Color colorB;
	public float stayTmB;

	private bool isStay;
	private float endStayTm;

	private Color color;
	private Color speed = new Color (1, 1, 1, 1);
	private Color targetColor;
	public float changeCD;
	private float changeTm;
	private Renderer thisRenderer;
	void Awake () {
		thisRenderer = GetComponent<Renderer> ();
		for (int i = 0; i < thisRenderer.materials.Length; i++) {
			thisRenderer.materials[i].SetColor ("_TintColor", colorA);
		}
		color = colorA;
		targetColor = colorB;
		changeTm = Time.time +changeCD;
		speed = (targetColor - color) / changeCD;
		isStay = false;
	}

	void Update () {
		if (isStay && Time.time > endStayTm) {
			isStay = false;
		}
		if (isStay) {
			return;
		}
		if (Time.time > changeTm) {
			color = targetColor;
			SetColor (color);
			// changeTm covers the hold plus the next ramp: with changeCD 2 and stayTmB 1, reaching
			// colorB at t=2 holds until 3, and the next snap comes near t=5.
			changeTm = Time.time + changeCD;
			if (targetColor == colorA) {
				changeTm += stayTmA;
			} else {
				changeTm += stayTmB;
			}
			isStay = true;
			if (targetColor == colorA) {
				endStayTm = Time.time + stayTmA;
			} else {
				endStayTm = Time.time + stayTmB;
			}
			//交换
			if (targetColor == colorA) {
				targetColor = colorB;
			} else {
				targetColor = colorA;
			}
			speed = (targetColor - color) / changeCD;
		}
		color += speed * Time.deltaTime;
		SetColor (color);
	}
	private void SetColor(Color color){
		for (int i = 0; i < thisRenderer.sharedMaterials.Length; i++) {
			thisRenderer.sharedMaterials[i].SetColor ("_TintColor", color);
		}
	}
}
