/*
 * Ground segment that registers with the level and records the world points of its top edge at
 * each z end of its scale.
 */
using UnityEngine;
using System.Diagnostics;

public class GroundBoard : MonoBehaviour
{
	[System.NonSerialized]
	public int index;
	public EnemySpringPath springPathLeft;
	public EnemySpringPath springPathRight;

	[System.NonSerialized]
	public Vector3 pointLeft;
	[System.NonSerialized]
	public Vector3 pointRight;
	void Start()
	{
		if (LevelManger.Instance != null)
			LevelManger.Instance.AddToBoards(this);
		// Points sit half the scale above the centre and half the z scale to each side. Example:
		// position (0,0,0) and scale (1,2,4) give (0,1,-2) and (0,1,2).
		pointLeft = transform.position + new Vector3(0, transform.localScale.y / 2, -transform.localScale.z/2f);
		pointRight = transform.position + new Vector3(0, transform.localScale.y / 2, transform.localScale.z/2f);

	}
	

	[Conditional("UNITY_EDITOR")]
	void CheckSize()
	{

		BoxCollider boxCollider = GetComponent<BoxCollider>();
		
		if (boxCollider == null)
		{
			UnityEngine.Debug.LogError(transform.name + "没有BoxCollider");
			
		}
		else if (boxCollider.size != Vector3.one)
		{
			UnityEngine.Debug.LogError(transform.name + "的BoxCollider的size不为(1,1,1)");
		}
		
	}
	[Conditional("UNITY_EDITOR")]
	void CheckLayer()
	{
		if (gameObject.layer != ConstData.GroundLayer)
			UnityEngine.Debug.LogError(string.Format("屌丝，记得设置地面块{0}的层级为ground", gameObject.name));
	}

	void OnDrawGizmos()
	{
		BoxCollider boxCollider = GetComponent<BoxCollider>();
		if(boxCollider!=null)
		{
			Gizmos.color = Color.red;
			// Uses lossyScale as the box size, which matches the collider only when its size is
			// (1,1,1).
			Gizmos.DrawWireCube(boxCollider.transform.position + boxCollider.center, boxCollider.transform.lossyScale);

		}
	}

}
