/*
 * Each enable tweens this RectTransform's anchored 3D position from its Awake value to GoalV3 over
 * Time seconds, optionally looping forever and ignoring timeScale. Disabling kills the tween and
 * restores the start position, so the next enable replays the same move.
 */
using UnityEngine;
using DG.Tweening;
using GameData;
public class DoMoveRect : MonoBehaviour {
	private Vector3 InitV3;
	public Vector3 GoalV3;
	public float Time=1;
	public bool IsLoop;
	public bool isUnscaled;
	public LoopType loopType=LoopType.Restart;
	public Ease easeType;
	private RectTransform ThisTF;
	void Awake () {
		ThisTF = transform.GetComponent<RectTransform>();
		InitV3 = ThisTF.anchoredPosition3D;
	}
	void OnEnable(){
		Ease e = easeType;
		Tweener tweener = ThisTF.DOAnchorPos3D (GoalV3, Time).SetEase (e);
		if(IsLoop)
			tweener.SetLoops (-1, loopType);
		if(isUnscaled)
			tweener.SetUpdate (true);
	}
	void OnDisable(){
		ThisTF.DOKill();
		ThisTF.anchoredPosition3D = InitV3;
	}
}
