/*
 * Polls the particle system every quarter second until it and its children stop. It then
 * deactivates TargetObj, or this object when TargetObj is null, if isOnlyHide is set; otherwise
 * the poll just ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 特效粒子检测播完没有，播完就隐藏了
/// </summary>
[RequireComponent(typeof(ParticleSystem))]
public class ParticleAutoDestroy : MonoBehaviour {
	public GameObject TargetObj;
	public bool isOnlyHide;
	private ParticleSystem ThisParticleSystem;
	static WaitForSeconds checkCdWFS = new WaitForSeconds(0.25f);

	bool isStarted;
	void Awake(){
		ThisParticleSystem = GetComponent<ParticleSystem>();
	}
	void OnEnable() {
		// OnEnable runs before Start, so isStarted stops the first activation from starting two
		// polls. Deactivation stops the coroutine, so later enables restart it here.
		if (isStarted) {
			StartCoroutine(CheckIfAlive());
		}
	}
	void Start () {
		isStarted = true;
		StartCoroutine(CheckIfAlive());
	}

	//隔一段时间检测粒子有没有播完
	IEnumerator CheckIfAlive ()
	{
		while(true)
		{
			yield return checkCdWFS;
			if(!ThisParticleSystem.IsAlive(true)){
				if (isOnlyHide) {
					if (TargetObj == null) {
						gameObject.SetActive (false);
					} else {
						TargetObj.SetActive (false);
					}
				}
				break;
			}
		}
	}
}
