/*
 * Shows or hides IceZone and stores that state in isZoneShow, which Organ flips.
 */
using UnityEngine;

public class DamageOrgan : MonoBehaviour
{
	public Transform[] switchTfs;
	public Transform IceZone;
	public bool isZoneShow = true;
	public void SetZoneShow(bool isShow)
	{
		IceZone.gameObject.SetActive(isShow);
		isZoneShow = isShow;
	}

}
