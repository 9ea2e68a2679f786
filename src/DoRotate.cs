/*
 * Tweens local rotation from the Euler angles captured in Awake by RotateV3. On disable it kills
 * its tweens and restores those angles.
 */
using UnityEngine;
using DG.Tweening;

public class DoRotate : MonoBehaviour {

	private Transform ThisTF;
	private Vector3 InitV3;

	public Vector3 RotateV3;
	public float time = 1;
	public bool IsLoop;
	public bool isUnscaled;
	public LoopType _looptype;
	
	public Ease ease;

	void Awake()
	{
		ThisTF = transform;
		InitV3 = ThisTF.localEulerAngles;
	}

	void OnEnable()
	{
		// FastBeyond360 lets offsets over 360 degrees spin fully: 720 on y gives two turns.
		Tweener _rotate = ThisTF.DOLocalRotate( InitV3 + RotateV3, time, RotateMode.FastBeyond360).SetEase(ease);
		if(IsLoop){
			_rotate.SetLoops(-1,_looptype);
		}
		if(isUnscaled){
			_rotate.SetUpdate(true);
		}
	}

	void OnDisable()
	{
		ThisTF.DOKill();
		ThisTF.localEulerAngles = InitV3;
	}
}
