/*
 * Hides the parent RoleBase's body while this object is active and shows it again on disable.
 */
using UnityEngine;

public class DisplayRoleBase :MonoBehaviour {
	private RoleBase role;
	void Awake () {
		role = GetComponentInParent<RoleBase> ();
		if (role == null) {
			Debug.Log ("role is null");
		}
	}
	void OnEnable () {
		role.SetBody (false);
	}
	void OnDisable () {
		role.SetBody (true);
	}
}
