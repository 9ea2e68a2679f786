/*
 * Lowers the shared DataManager hurt-effect counter by one each time this object is disabled,
 * including when it is destroyed while active.
 */
using UnityEngine;

/// <summary>
/// 控制受击behaviourr石引擎的计数
/// </summary>
public class HurtEffectCount:MonoBehaviour {
	void OnDisable(){
		DataManager.Instance.HurtEffectCount -= 1;
	}
}
