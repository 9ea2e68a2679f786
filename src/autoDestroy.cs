/*
 * Deactivates, rather than destroys, its GameObject t seconds after each enable.
 */
using UnityEngine;
using System.Collections;

public class autoDestroy : MonoBehaviour {
	
	public float t;

	void OnEnable()
	{
		StartCoroutine (disabled ());
	}
	IEnumerator disabled()
	{
		yield return new WaitForSeconds(t);
		gameObject.SetActive (false);
	}
}
