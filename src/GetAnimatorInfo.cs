/*
 * Builds, in behaviour order, a list of Enemy.StateType values matching the StateMachineBehaviours
 * on the child Animator. GetStateTypes caches the animator and the enum's names and values first.
 * GetStateNames then reads each behaviour's type name, and GetTypes maps each name to an enum
 * value by longest name prefix.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
/// <summary>
/// 获取石引擎info
/// </summary>
public class GetAnimatorInfo : MonoBehaviour {
	private Animator animator;
	private string[] stateTypeNames;
	private Array stateTypeValues;
	private string[] stateNames;
	private List<Enemy.StateType> stateTypes;

	/// <summary>
	/// 获取战斗怪物的info,按顺序获取石引擎里的info，放在list返回中
	/// </summary>
	/// <returns>The state types.</returns>
	public List<Enemy.StateType> GetStateTypes(){
		animator = GetComponentInChildren<Animator> ();
		// GetNames and GetValues both list members in value order, so index i of one matches index
		// i of the other, which GetTypes relies on.
		stateTypeNames = Enum.GetNames (typeof(Enemy.StateType));
		stateTypeValues = Enum.GetValues (typeof(Enemy.StateType));
		GetStateNames ();
		GetTypes ();
		return stateTypes;
	}

	void GetStateNames(){
		StateMachineBehaviour[] stateMachineBehaviours = animator.GetBehaviours<StateMachineBehaviour>();
		stateNames=new string[stateMachineBehaviours.Length];
		for(int i=0;i<stateNames.Length;i++){
			// ToString gives the full type name, namespace included, so a behaviour inside a
			// namespace starts with no enum name.
			stateNames [i] = stateMachineBehaviours [i].GetType().ToString ();
		}
	}
	void GetTypes(){
		stateTypes = new List<Enemy.StateType> ();
		Enemy.StateType typeName=Enemy.StateType.None;
		for (int i=0;i<stateNames.Length;i++) {
			typeName = (Enemy.StateType)stateTypeValues.GetValue (GetTypeIndex (stateNames [i]));
			// A repeat is only logged and is still added, so the list has one entry per behaviour.
			if (stateTypes.Contains (typeName)) {
				Debug.Log (stateNames[i]+"重复");
			}
			stateTypes.Add (typeName);
		}
	}
	int GetTypeIndex(string typeName){
		List<int> indexs = new List<int> ();
		for (int i = 0; i < stateTypeNames.Length; i++) {
			//GameplayBehaviour_Enemy002_Attack是继承于GameplayBehaviour_Enemy002的，所以先换有相同的就需要找长度最长的来返回
			if (typeName.IndexOf(stateTypeNames [i]) == 0) {
				indexs.Add (i);
			}
		}
		// With no prefix match, the error is logged and index 0 is returned, mapping the behaviour
		// to the first enum value.
		if(indexs.Count<=0){
			Debug.LogError ("没找到"+typeName);
			return 0;
		}
		if (indexs.Count > 1) {
			int index = indexs [0];
			// Example: if the enum had Attack and AttackHeavy, both prefix AttackHeavyState, and
			// the longer AttackHeavy wins.
			for (int i = 1; i < indexs.Count; i++) {
				if (stateTypeNames[indexs [i]].Length > stateTypeNames [index].Length) {
					index = indexs [i];
				}
			}
			return index;
		}

		return indexs [0];
	}
}
