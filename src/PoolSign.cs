/*
 * Marks a pooled instance with its container and restores its Awake-time scale whenever it is
 * disabled.
 */
using UnityEngine;

public class PoolSign : MonoBehaviour {
	public Transform spawnParentTF;

	private Vector3 localScale;
	void Awake () {
		// 初期化。
		localScale = transform.localScale;
	}

	void OnDisable () {
		transform.localScale = localScale;
	}

}
