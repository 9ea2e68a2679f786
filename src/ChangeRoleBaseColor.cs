/*
 * Runs the same A/B colour cycle through role.SetColor, restarting from colorA on every enable. It
 * needs role assigned and changeCD nonzero.
 */
using UnityEngine;
public class ChangeRoleBaseColor : MonoBehaviour {
	public Color colorA;
	public float stayTmA;
	public Color colorB;
	public float stayTmB;

	private bool isStay;
	private float endStayTm;

	private Color color;

	private  Color targetColor;
	private  Color changeSpeed;
	public float changeCD;
	private float changeTm;
	public RoleBase role;
	void OnEnable () {
		role.SetColor (colorA);
		color = colorA;
		targetColor = colorB;
		changeTm = Time.time +changeCD;
		changeSpeed = (targetColor - color) / changeCD;
		isStay = false;
	}
	void Update () {
		// While holding, Update returns before touching the colour, so the role keeps the colour
		// set at the snap.
		if (isStay && Time.time > endStayTm) {
			isStay = false;
		}
		if (isStay) {
			return;
		}
		// Only the role is snapped to the target here; the local color keeps its accumulated
		// value, and the next changeSpeed is measured from it.
		if (Time.time > changeTm) {
			role.SetColor (targetColor);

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
			changeSpeed = (targetColor - color) / changeCD;
		}
		color += changeSpeed * Time.deltaTime;
		role.SetColor (color);
	}
}
