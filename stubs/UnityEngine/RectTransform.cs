// Stands in for part of the Unity engine: RectTransform (anchored position kept as the local position).
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

		public Vector2 anchoredPosition
		{
			get { return new Vector2(lpos.x, lpos.y); }
			set { lpos = new Vector3(value.x, value.y, lpos.z); }
		}

		public Vector3 anchoredPosition3D
		{
			get { return lpos; }
			set { lpos = value; }
		}

		internal static RectTransform Upgrade(Transform t)
		{
			var r = new RectTransform { go = t.go, parentT = t.parentT, lpos = t.lpos, lrot = t.lrot, lscale = t.lscale };
			r.children.AddRange(t.children);
			foreach (var c in r.children) c.parentT = r;
			if (!(t.parentT is null))
			{
				int i = t.parentT.children.IndexOf(t);
				t.parentT.children[i] = r;
			}
			t.go.Replace(t, r);
			t.children.Clear();
			t.destroyed = true;
			return r;
		}
	}
}
