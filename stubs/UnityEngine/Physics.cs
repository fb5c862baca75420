// Stand-in for the Unity engine's colliders and physics queries: a Collider is a box (center and
// size, scaled by the transform's scale) around its transform's position; the Engine sends trigger
// contacts between overlapping boxes (x and y only, a 2D game); Physics.Raycast hits the collider
// whose box holds the ray's origin in x and y. Rigidbody holds plain values. No solver, no gravity.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.localScale;
				return new Bounds(transform.position + center, new Vector3(size.x * System.Math.Abs(s.x), size.y * System.Math.Abs(s.y), size.z * System.Math.Abs(s.z)));
			}
		}

		internal bool Overlaps2D(Collider o)
		{
			Bounds a = bounds, b = o.bounds;
			return a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y;
		}
		internal bool Contains2D(Vector3 p)
		{
			Bounds a = bounds;
			return p.x >= a.min.x && p.x <= a.max.x && p.y >= a.min.y && p.y <= a.max.y;
		}
	}

	public class BoxCollider : Collider { }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool useGravity = true, detectCollisions = true;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		internal Collider hitCollider;
		public Collider collider { get { return hitCollider; } }
		public Vector3 point;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Collider best = null;
			foreach (Collider c in Engine.ActiveColliders())
				if (c.Contains2D(ray.origin) && (best == null || c.bounds.center.z < best.bounds.center.z)) best = c;
			if (best == null) return false;
			hitInfo.hitCollider = best;
			hitInfo.point = new Vector3(ray.origin.x, ray.origin.y, best.bounds.min.z);
			return true;
		}
	}
}
