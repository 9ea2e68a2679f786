// Stand-in for UnityEngine.Input, KeyCode, Touch and TouchPhase: no keyboard, mouse or touch screen, so input stays idle.
using System;

namespace UnityEngine
{
	public static class Input
	{
		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static int touchCount { get { return 0; } }

		public static Touch GetTouch(int index)
		{
			throw new ArgumentException("Index out of bounds.");
		}
	}

	public struct Touch
	{
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase
	{
		Ended = 3
	}

	/// <summary>
	/// Only a few of Unity's key codes exist here, at Unity's numbers.
	/// </summary>
	public enum KeyCode
	{
		Alpha1 = 49,
		A = 97,
		D = 100,
		J = 106,
		L = 108,
		P = 112,
		T = 116,
		W = 119,
		Y = 121,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276
	}
}
