/*
 * Reference-counted pause: each SetPause(true) adds one and freezes time, each SetPause(false)
 * removes one, and only reaching zero restores normalTimeScale. SetNormalTimeScale takes effect at
 * once only when nothing is paused.
 */
using UnityEngine;

public static class TimeScale {
	/// <summary>
	/// 暂停的计数器,这样就可以暂停两个地方比如同时暂停ui跟战斗这样
	/// </summary>
	private static int pauseNum = 0;
	//一般来说原来的timeScale都是1
	private static float normalTimeScale = 1;
	public static void SetPause (bool isPause) {
		if (isPause) {
			pauseNum++;
			Time.timeScale = 0;
		} else if (pauseNum > 0) {
			pauseNum--;
			if (pauseNum == 0) {
				Time.timeScale = normalTimeScale;
			}
		}
	}
	public static void SetNormalTimeScale(float timeScale){
		normalTimeScale = timeScale;
		if (pauseNum == 0) {
			Time.timeScale = timeScale;
		}
	}

	public static bool GetCurIsPause(){
		return pauseNum > 0;
	}
}
