// Stand-in for Unity physics, plain contacts only (no physics engine, no forces): Physics (rays against the active colliders' bounds), RaycastHit, Ray, LayerMask, Collider, BoxCollider, CharacterController (stops on a solid collider below), trigger enter/exit, Rigidbody.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Hits(origin, direction, maxDistance, layerMask).Count > 0;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			var hits = Hits(origin, direction, maxDistance, layerMask);
			hitInfo = hits.Count > 0 ? hits[0] : default(RaycastHit);
			return hits.Count > 0;
		}

		public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(ray.origin, ray.direction, maxDistance, layerMask);
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Hits(origin, direction, maxDistance, layerMask).ToArray();
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
		{
			// Always empty here, unlike Unity, which returns the colliders touching or inside the
			// sphere.
			return new Collider[0];
		}

		/// <summary>The active colliders on the mask's layers that the ray enters within maxDistance, nearest first; none that the ray starts inside.</summary>
		static List<RaycastHit> Hits(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{
			var hits = new List<RaycastHit>();
			Vector3 d = direction.normalized;
			foreach (var c in Collider.Active())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				// Each collider is tested as an unrotated box, unlike Unity, which tests its real
				// shape.
				c.GetBounds(out Vector3 min, out Vector3 max);
				float enter = 0f, exit = float.PositiveInfinity;
				bool inside = true;
				for (int i = 0; i < 3 && enter <= exit; i++)
				{
					if (At(origin, i) <= At(min, i) || At(origin, i) >= At(max, i)) inside = false;
					if (Math.Abs(At(d, i)) < 1e-6f)
					{
						if (At(origin, i) < At(min, i) || At(origin, i) > At(max, i)) enter = float.PositiveInfinity;
						continue;
					}
					float a = (At(min, i) - At(origin, i)) / At(d, i), b = (At(max, i) - At(origin, i)) / At(d, i);
					enter = Math.Max(enter, Math.Min(a, b));
					exit = Math.Min(exit, Math.Max(a, b));
				}
				if (inside || enter > exit || enter > maxDistance) continue;
				hits.Add(new RaycastHit { point = origin + d * enter, distance = enter, collider = c });
			}
			hits.Sort((x, y) => x.distance.CompareTo(y.distance));
			return hits;
		}

		static float At(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;

		static readonly HashSet<(Collider trigger, Collider other)> touching = new HashSet<(Collider, Collider)>();

		/// <summary>Sends OnTriggerEnter when a trigger's bounds first overlap a character's, and OnTriggerExit when they part, to both objects.</summary>
		internal static void Contacts()
		{
			var live = Collider.Active();
			touching.RemoveWhere(p => !live.Contains(p.trigger) || !live.Contains(p.other));
			foreach (var t in live)
			{
				if (!t.isTrigger) continue;
				t.GetBounds(out Vector3 tmin, out Vector3 tmax);
				foreach (var c in live)
				{
					// Only trigger and CharacterController pairs are tested, and OnTriggerStay is
					// never sent, unlike Unity, which sends it each physics step while an overlap
					// lasts.
					if (!(c is CharacterController) || c.gameObject == t.gameObject || !t.Live) continue;
					c.GetBounds(out Vector3 cmin, out Vector3 cmax);
					bool overlap = tmin.x <= cmax.x && tmax.x >= cmin.x && tmin.y <= cmax.y && tmax.y >= cmin.y && tmin.z <= cmax.z && tmax.z >= cmin.z;
					if (overlap == touching.Contains((t, c))) continue;
					string message = overlap ? "OnTriggerEnter" : "OnTriggerExit";
					if (overlap) touching.Add((t, c));
					else touching.Remove((t, c));
					PlayerLoop.Send(t.gameObject, message, c);
					PlayerLoop.Send(c.gameObject, message, t);
				}
			}
		}

		internal static void Reset()
		{
			touching.Clear();
			Collider.all.Clear();
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public struct Ray
	{
		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			// The direction is stored as given, unlike Unity's Ray, which normalizes it.
			this.direction = direction;
		}

		public Vector3 origin { get; }
		public Vector3 direction { get; }
	}

	public struct LayerMask
	{
		int mask;

		public static implicit operator int(LayerMask mask) { return mask.mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m; m.mask = intVal; return m; }
	}

	public class Collider : Component
	{
		internal static readonly List<Collider> all = new List<Collider>();

		public Collider() { all.Add(this); }

		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		internal bool Live => !destroyed && enabled && !(go is null) && go.activeInHierarchy;

		internal static List<Collider> Active()
		{
			all.RemoveAll(c => c.destroyed);
			return all.FindAll(c => c.Live);
		}

		/// <summary>World-space box around the collider, unrotated.</summary>
		internal virtual void GetBounds(out Vector3 min, out Vector3 max)
		{
			min = max = transform.position;
		}

		internal void Box(Vector3 center, Vector3 size, out Vector3 min, out Vector3 max)
		{
			Vector3 scale = transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale(center, scale);
			Vector3 half = Vector3.Scale(size, new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z))) * 0.5f;
			min = c - half;
			max = c + half;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		internal override void GetBounds(out Vector3 min, out Vector3 max) => Box(center, size, out min, out max);
	}

	public class CharacterController : Collider
	{
		public float height { get; set; } = 2f;
		public float radius { get; set; } = 0.5f;
		public Vector3 center { get; set; }

		// Set by Move: whether the last move ended standing on a solid collider.
		public bool isGrounded { get; set; }

		internal override void GetBounds(out Vector3 min, out Vector3 max)
			=> Box(center, new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2), out min, out max);

		/// <summary>Moves by motion; going down, it stops on the top of the highest solid collider under it.</summary>
		public void Move(Vector3 motion)
		{
			if (!enabled)
				return;
			const float skin = 0.01f;
			GetBounds(out Vector3 min, out Vector3 max);
			float bottom = min.y + motion.y, ground = float.NegativeInfinity;
			// Only downward motion is checked, so walls and ceilings never block and Move returns
			// nothing, unlike Unity, where they stop the controller and Move returns
			// CollisionFlags.
			if (motion.y <= 0)
				foreach (var c in Active())
				{
					if (c.isTrigger || c == this) continue;
					c.GetBounds(out Vector3 cmin, out Vector3 cmax);
					if (cmax.y > min.y + skin || cmax.y < bottom - skin || cmax.y <= ground) continue;
					if (cmin.x < max.x + motion.x && cmax.x > min.x + motion.x && cmin.z < max.z + motion.z && cmax.z > min.z + motion.z)
						ground = cmax.y;
				}
			isGrounded = !float.IsNegativeInfinity(ground);
			if (isGrounded)
				motion.y = ground - min.y;
			transform.position += motion;
		}
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Both flags are only stored and no body falls or moves here, unlike a Unity Rigidbody.
		/// </summary>
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
	}
}
