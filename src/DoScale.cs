/*
 * Each enable tweens local scale to ScaleV3, optionally looping or ignoring timeScale. Disabling
 * kills it and restores the Awake scale.
 */
using UnityEngine;
using DG.Tweening;

public class DoScale : MonoBehaviour {
	private Transform ThisTF;
	private Vector3 InitV3;
	public Vector3 ScaleV3;
	public float Time=1;
	public bool IsLoop;
	public bool isUnscaled;
	public LoopType _LoopType=LoopType.Restart;
	void Awake () {
		ThisTF = transform;
		InitV3 = ThisTF.localScale;
	}
	void OnEnable(){
		Tweener tweener = ThisTF.DOScale (ScaleV3, Time);
		if(IsLoop)
			tweener.SetLoops (-1, _LoopType);
		if(isUnscaled)
			tweener.SetUpdate (true);
	}
	void OnDisable(){
		ThisTF.DOKill();
		ThisTF.localScale = InitV3;
	}
}
