// Part of the stand-in for the Unity engine: colliders and ray casts against their axis-aligned bounds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

	public partial struct Ray
	{
		Vector3 o, d;
		public Ray(Vector3 origin, Vector3 direction) { o = origin; d = direction.normalized; }
		public Vector3 origin { get => o; set => o = value; }
		public Vector3 direction { get => d; set => d = value.normalized; }
		public Vector3 GetPoint(float distance) => o + d * distance;
		public override string ToString() => "Origin: " + o + ", Dir: " + d;
	}

	public partial struct RaycastHit
	{
		public Collider collider { get; set; }
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Transform transform => collider?.transform;
	}

	public partial class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Physics.HitCollider(this, ray, maxDistance, out hitInfo);
		public Vector3 ClosestPoint(Vector3 position) => bounds.ClosestPoint(position);
	}
	public partial class BoxCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public Vector3 size { get; set; } = Vector3.one;
		public override Bounds bounds
		{
			// This stub ignores rotation: the box is the size scaled by lossyScale, kept
			// axis-aligned around the transformed center. Unity's bounds enclose the box as it is
			// rotated.
			get { var s = transform.lossyScale; return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z))); }
		}
	}
	public static partial class Physics
	{
		public const int DefaultRaycastLayers = -5;
		public const int AllLayers = -1;
		public const int IgnoreRaycastLayer = 4;
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
		public static bool queriesHitTriggers { get; set; } = true;

		internal static bool HitCollider(Collider c, Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = default;
			if (!HitBounds(c.bounds, ray, maxDistance, out float t)) return false;
			// The normal here is the reversed ray direction. Unity reports the surface normal of
			// the face that was hit.
			hit = new RaycastHit { collider = c, distance = t, point = ray.GetPoint(t), normal = -ray.direction };
			return true;
		}
		// slab test of a ray against an axis-aligned box
		internal static bool HitBounds(Bounds b, Ray ray, float maxDistance, out float dist)
		{
			dist = 0f;
			Vector3 mn = b.min, mx = b.max, o = ray.origin, d = ray.direction;
			float tmin = 0f, tmax = maxDistance;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < mn[i] || o[i] > mx[i]) return false; continue; }
				float t1 = (mn[i] - o[i]) / d[i], t2 = (mx[i] - o[i]) / d[i];
				if (t1 > t2) { var x = t1; t1 = t2; t2 = x; }
				tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			// An origin inside the box leaves tmin at 0, so this stub reports a hit at distance 0.
			// Unity's 3D ray casts do not detect a collider they start inside.
			dist = tmin;
			return true;
		}

		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
		{
			var hits = new List<RaycastHit>();
			foreach (var c in Lifecycle.FindObjects(typeof(Collider), false).Cast<Collider>())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (c.isTrigger && (q == QueryTriggerInteraction.Ignore || q == QueryTriggerInteraction.UseGlobal && !queriesHitTriggers)) continue;
				if (HitCollider(c, ray, maxDistance, out var h)) hits.Add(h);
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => RaycastAll(new Ray(origin, direction), maxDistance, layerMask);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
		{
			var all = RaycastAll(ray, maxDistance, layerMask, q);
			hitInfo = all.FirstOrDefault();
			return all.Length > 0;
		}
		public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => Raycast(ray, out _, maxDistance, layerMask);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask, q);
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => Raycast(new Ray(origin, direction), out _, maxDistance, layerMask);
	}

	public partial struct RaycastHit2D
	{
		public Collider2D collider { get; set; }
		public Vector2 point { get; set; }
		public Vector2 normal { get; set; }
		public float distance { get; set; }
		public Transform transform => collider?.transform;
		public static implicit operator bool(RaycastHit2D h) => h.collider != null;
	}
	public partial class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
		public bool OverlapPoint(Vector2 p) { var b = bounds; return p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y; }
	}
	public partial class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		public override Bounds bounds { get { var s = transform.lossyScale; return new Bounds(transform.TransformPoint(offset), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0f)); } }
	}
	public static partial class Physics2D
	{
		static IEnumerable<Collider2D> All(int layerMask) => Lifecycle.FindObjects(typeof(Collider2D), false).Cast<Collider2D>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0);
		public static Collider2D OverlapPoint(Vector2 point, int layerMask = -5) => All(layerMask).FirstOrDefault(c => c.OverlapPoint(point));
		public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = -5) => All(layerMask).Where(c => c.OverlapPoint(point)).ToArray();
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -5)
		{
			RaycastHit2D best = default; float bestD = float.PositiveInfinity;
			foreach (var c in All(layerMask))
			{
				var b = c.bounds; var e = new Bounds(b.center, new Vector3(b.size.x, b.size.y, 1f));
				var r = new Ray(new Vector3(origin.x, origin.y, b.center.z), new Vector3(direction.x, direction.y, 0f));
				if (direction == Vector2.zero) { if (c.OverlapPoint(origin) && 0f < bestD) { bestD = 0f; best = new RaycastHit2D { collider = c, point = origin }; } continue; }
				// As in the 3D case, the normal is the reversed direction, not the edge normal
				// Unity gives.
				if (Physics.HitBounds(e, r, distance, out float d) && d < bestD) { bestD = d; best = new RaycastHit2D { collider = c, distance = d, point = r.GetPoint(d), normal = -direction.normalized }; }
			}
			return best;
		}
	}
}
