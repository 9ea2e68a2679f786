/*
 * Reveals groups of objects one after another once the component is enabled. OnEnable hides every
 * object in every group and restarts the clock. Update activates the current group once its delay
 * has passed, moves to the next group, and stops by clearing curShowObj after the last.
 */
using UnityEngine;
using GameData;

public class DelayShow : MonoBehaviour {
	[System.Serializable]
	public class ShowObjs{
		public GameObject[] showObjs;
		public float delayTime;
	}
	public ShowObjs[] showObjs;

	float lastTime;

	ShowObjs curShowObj;
	int curIndex;
	public bool isUnscalTime;
	void OnEnable () {
		if(isUnscalTime)
			lastTime = Time.realtimeSinceStartup;
		else
			lastTime = Time.time;
		for (int i = 0; i < showObjs.Length; i++) {
			for (int j = 0; j < showObjs[i].showObjs.Length; j++) {
				showObjs[i].showObjs[j].SetActive (false);
			}
		}
		if (showObjs.Length > 0) {
			curIndex = 0;
			curShowObj = showObjs [curIndex];
		}
	}
	float nowTime;
	void Update () {
		if (curShowObj == null) {
			return;
		}
		if(isUnscalTime)
			nowTime = Time.realtimeSinceStartup;
		else
			nowTime = Time.time;
		// delayTime counts from the enable, not from the previous group: delays 0.5 and 1.0 show
		// the groups at 0.5 s and 1.0 s. At most one group appears per frame.
		if (nowTime - lastTime > curShowObj.delayTime) {
			for (int i = 0; i < curShowObj.showObjs.Length; i++) {
				curShowObj.showObjs [i].SetActive (true);
			}
			if (curIndex == showObjs.Length - 1) {
				curShowObj=null;
				return;
			}
			curIndex++;
			curShowObj = showObjs [curIndex];
		}
	}
}
