/*
 * Moves the object by a DOTween local-position tween from the position captured in Awake to that
 * position plus addLocalMoveV3. It restarts from the captured position on each enable and kills
 * its tweens on disable.
 */
using UnityEngine;
using DG.Tweening;

public class DoMoveControl : MonoBehaviour {

	private Transform ThisTF;
	private Vector3 InitLocalPositionV3;
    public Vector3 addLocalMoveV3;
	public float time = 1;
	public bool isLoop;
	public LoopType _looptype = LoopType.Yoyo;
	public bool isUnscaled;
	public Ease ease;

	public bool beDirOnPlayer;

	void Awake()
	{
		ThisTF = transform;
		InitLocalPositionV3 = ThisTF.localPosition;
	}

    void OnEnable()
	{
		// Resetting first stops offsets from stacking on a position left mid-tween by an earlier
		// enable.
		ThisTF.localPosition = InitLocalPositionV3;

		Tweener _move = ThisTF.DOLocalMove(ThisTF.localPosition + addLocalMoveV3, time, false).SetEase(ease);
		if(isLoop){
			_move.SetLoops(-1,_looptype);
		}
		if(isUnscaled){
			_move.SetUpdate(true);
		}
	}

	void OnDisable()
	{
		ThisTF.DOKill();
	}

}
