/*
 * Restarts the Animator's shake state from its first frame each time Shake is called.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class QTECamera : MonoBehaviour {

	Animator animator;
	void Awake(){
		animator = GetComponent<Animator>();
	}

	public void Shake(){
		animator.Play("shake",-1,0.0f);
	}
}
