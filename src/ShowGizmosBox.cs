/*
 * Draws this object's BoxCollider as a cyan wireframe in the editor. The collider is fetched
 * lazily because OnDrawGizmos can run in edit mode without Awake.
 */
using UnityEngine;
/// <summary>
/// 显示碰撞盒颜色
/// </summary>
public class ShowGizmosBox : MonoBehaviour {
	private BoxCollider boxCollider;
	void OnDrawGizmos() {
		if (boxCollider == null) {
			boxCollider = GetComponent<BoxCollider> ();
		}
		Gizmos.color = Color.cyan;
		Gizmos.DrawWireCube(boxCollider.transform.position+boxCollider.center,boxCollider.size);
	}
}
