// Stand-in for UnityEngine.Camera, Screen and SleepTimeout: a perspective camera doing the plain projection math; it renders nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		static readonly List<Camera> all = new List<Camera>();

		public Camera() { all.Add(this); }

		// The first active and enabled camera tagged "MainCamera", as in Unity.
		public static Camera main
		{
			get
			{
				all.RemoveAll(c => c == null);
				foreach (Camera c in all)
					if (c.isActiveAndEnabled && c.CompareTag("MainCamera"))
						return c;
				return null;
			}
		}

		// Nothing renders here, so the camera that would render is the main one.
		public static Camera current { get { return main; } }

		public float fieldOfView { get; set; } = 60f;
		public float depth { get; set; }

		public float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		// World to camera space (camera looks down -z, as in Unity).
		public Matrix4x4 worldToCameraMatrix
		{
			get
			{
				Quaternion r = transform.rotation;
				Vector3 p = transform.position;
				Vector3 x = r * Vector3.right, y = r * Vector3.up, z = r * Vector3.forward;
				return new Matrix4x4
				{
					m00 = x.x, m01 = x.y, m02 = x.z, m03 = -Vector3.Dot(x, p),
					m10 = y.x, m11 = y.y, m12 = y.z, m13 = -Vector3.Dot(y, p),
					m20 = -z.x, m21 = -z.y, m22 = -z.z, m23 = Vector3.Dot(z, p),
					m33 = 1f
				};
			}
		}

		float HalfHeightAt(float distance) { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * distance; }

		// Pixels from the bottom-left corner; z is the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeightAt(local.z);
			if (h == 0f)
				return new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, local.z);
			float nx = local.x / (h * aspect), ny = local.y / h;
			return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float h = HalfHeightAt(position.z);
			float nx = position.x / Screen.width * 2f - 1f, ny = position.y / Screen.height * 2f - 1f;
			Vector3 local = new Vector3(nx * h * aspect, ny * h, position.z);
			return transform.position + transform.rotation * local;
		}
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
