// Stand-in for DOTween's ShortcutExtensions: the DO* shortcuts src calls, each tweening one value of its target.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		static Vector3 Lerp(Vector3 a, Vector3 b, float e)
		{
			return a + (b - a) * e;
		}

		static float Lerp(float a, float b, float e)
		{
			return a + (b - a) * e;
		}

		static float ShortAngle(float from, float to)
		{
			float d = (to - from) % 360f;
			if (d > 180f) d -= 360f;
			if (d < -180f) d += 360f;
			return d;
		}

		public static int DOKill(this Component target, bool complete = false)
		{
			return Tween.KillTarget(target, complete);
		}

		public static int DOKill(this Material target, bool complete = false)
		{
			return Tween.KillTarget(target, complete);
		}

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
		{
			return new Tweener(target, duration, () => { Vector3 s = target.position; return e => target.position = Lerp(s, endValue, e); });
		}

		public static Tweener DOMoveX(this Transform target, float endValue, float duration)
		{
			return new Tweener(target, duration, () => { float s = target.position.x; return e => { Vector3 p = target.position; p.x = Lerp(s, endValue, e); target.position = p; }; });
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration)
		{
			return new Tweener(target, duration, () => { float s = target.position.y; return e => { Vector3 p = target.position; p.y = Lerp(s, endValue, e); target.position = p; }; });
		}

		public static Tweener DOMoveZ(this Transform target, float endValue, float duration)
		{
			return new Tweener(target, duration, () => { float s = target.position.z; return e => { Vector3 p = target.position; p.z = Lerp(s, endValue, e); target.position = p; }; });
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return new Tweener(target, duration, () =>
			{
				Vector3 s = target.localPosition;
				return e =>
				{
					Vector3 p = Lerp(s, endValue, e);
					target.localPosition = snapping ? new Vector3((float)Math.Round(p.x), (float)Math.Round(p.y), (float)Math.Round(p.z)) : p;
				};
			});
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
		{
			return new Tweener(target, duration, () => { float s = target.localPosition.x; return e => { Vector3 p = target.localPosition; p.x = Lerp(s, endValue, e); target.localPosition = p; }; });
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
		{
			return new Tweener(target, duration, () => { float s = target.localPosition.y; return e => { Vector3 p = target.localPosition; p.y = Lerp(s, endValue, e); target.localPosition = p; }; });
		}

		public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration)
		{
			return new Tweener(target, duration, () => { float s = target.localPosition.z; return e => { Vector3 p = target.localPosition; p.z = Lerp(s, endValue, e); target.localPosition = p; }; });
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return new Tweener(target, duration, () => { Vector3 s = target.localScale; return e => target.localScale = Lerp(s, endValue, e); });
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		public static Tweener DOScaleX(this Transform target, float endValue, float duration)
		{
			return new Tweener(target, duration, () => { float s = target.localScale.x; return e => { Vector3 v = target.localScale; v.x = Lerp(s, endValue, e); target.localScale = v; }; });
		}

		public static Tweener DOScaleY(this Transform target, float endValue, float duration)
		{
			return new Tweener(target, duration, () => { float s = target.localScale.y; return e => { Vector3 v = target.localScale; v.y = Lerp(s, endValue, e); target.localScale = v; }; });
		}

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
		{
			return new Tweener(target, duration, () =>
			{
				Quaternion s = target.rotation;
				Quaternion end = Quaternion.Euler(endValue);
				return e => target.rotation = Quaternion.Slerp(s, end, e);
			});
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return new Tweener(target, duration, () =>
			{
				Vector3 s = target.localEulerAngles;
				Vector3 end = mode == RotateMode.FastBeyond360 ? endValue
					: s + new Vector3(ShortAngle(s.x, endValue.x), ShortAngle(s.y, endValue.y), ShortAngle(s.z, endValue.z));
				return e => target.localEulerAngles = Lerp(s, end, e);
			});
		}

		public static Tweener DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration)
		{
			return new Tweener(target, duration, () => { Vector3 s = target.anchoredPosition3D; return e => target.anchoredPosition3D = Lerp(s, endValue, e); });
		}

		public static Tweener DOFieldOfView(this Camera target, float endValue, float duration)
		{
			return new Tweener(target, duration, () => { float s = target.fieldOfView; return e => target.fieldOfView = Lerp(s, endValue, e); });
		}

		public static Tweener DOColor(this Material target, Color endValue, string property, float duration)
		{
			return new Tweener(target, duration, () => { Color s = target.GetColor(property); return e => target.SetColor(property, s + (endValue - s) * e); });
		}

		public static Tweener DOShakePosition(this Transform target, float duration, float strength)
		{
			return target.DOShakePosition(duration, new Vector3(strength, strength, strength));
		}

		public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10)
		{
			Tweener t = new Tweener(target, duration, () =>
			{
				Vector3 s = target.localPosition;
				int shakes = Math.Max(2, (int)(vibrato * duration));
				Vector3[] offsets = new Vector3[shakes + 1];
				for (int i = 1; i < shakes; i++)
				{
					float fade = 1 - (float)i / shakes;
					// Offsets are drawn independently within the strength box and fade linearly;
					// DOTween steers each shake by a random angle from the last, set by a
					// randomness argument this stub lacks.
					offsets[i] = new Vector3(UnityEngine.Random.Range(-strength.x, strength.x), UnityEngine.Random.Range(-strength.y, strength.y), UnityEngine.Random.Range(-strength.z, strength.z)) * fade;
				}
				return e =>
				{
					float f = Math.Clamp(e, 0f, 1f) * shakes;
					int i = Math.Min((int)f, shakes - 1);
					target.localPosition = s + Lerp(offsets[i], offsets[i + 1], f - i);
				};
			});
			return t.SetEase(Ease.Linear);
		}

		public static PathTweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
		{
			Vector3[] wps = (Vector3[])path.Clone();
			PathTweener t = null;
			t = new PathTweener(target, duration, () =>
			{
				Vector3 start = target.position;
				List<Vector3> pts = new List<Vector3>();
				pts.Add(start);
				pts.AddRange(wps);
				if (t.closePath)
					pts.Add(start);
				if (pathType == PathType.CatmullRom)
					pts = CatmullRom(pts, Math.Max(1, resolution), t.closePath);
				float[] cum = new float[pts.Count];
				for (int i = 1; i < pts.Count; i++)
					cum[i] = cum[i - 1] + Vector3.Distance(pts[i - 1], pts[i]);
				float total = cum[cum.Length - 1];
				t.length = total;
				return e =>
				{
					float d = e * total;
					int i = 1;
					while (i < pts.Count - 1 && cum[i] < d)
						i++;
					Vector3 p = pts[0];
					if (pts.Count > 1)
					{
						float seg = cum[i] - cum[i - 1];
						p = seg > 0 ? Lerp(pts[i - 1], pts[i], (d - cum[i - 1]) / seg) : pts[i];
					}
					target.position = p;
				};
			});
			return t;
		}

		static List<Vector3> CatmullRom(List<Vector3> pts, int resolution, bool closed)
		{
			int n = pts.Count;
			List<Vector3> result = new List<Vector3>();
			result.Add(pts[0]);
			for (int i = 0; i < n - 1; i++)
			{
				Vector3 p0 = i > 0 ? pts[i - 1] : (closed ? pts[n - 2] : pts[0]);
				Vector3 p1 = pts[i];
				Vector3 p2 = pts[i + 1];
				Vector3 p3 = i + 2 < n ? pts[i + 2] : (closed ? pts[1] : pts[n - 1]);
				for (int k = 1; k <= resolution; k++)
				{
					float u = (float)k / resolution;
					float u2 = u * u, u3 = u2 * u;
					result.Add((p1 * 2f + (p2 - p0) * u + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * u2 + (p1 * 3f - p0 - p2 * 3f + p3) * u3) * 0.5f);
				}
			}
			return result;
		}
	}
}
