// Stand-in for the Unity engine (UnityEngine): 2D ray and circle queries over the box colliders of active objects. No simulation.
using System;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public float distance;
	}

	public static class Physics2D
	{
		static Collider2D[] InMask (int layerMask)
		{
			return Engine.All<Collider2D> ().Where (c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0).ToArray ();
		}

		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			return RaycastAll (origin, direction, distance, layerMask).FirstOrDefault ();
		}

		/// <summary>
		/// Every box the segment crosses, nearest first.
		/// </summary>
		public static RaycastHit2D[] RaycastAll (Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			Vector2 dir = direction * (1 / direction.magnitude);
			return InMask (layerMask).Select (c => {
				// Slab test: the segment's entry into the box along each axis.
				float enter = 0, leave = distance;
				Vector2 min = c.min, max = c.max;
				for (int axis = 0; axis < 2; axis++) {
					float o = axis == 0 ? origin.x : origin.y, d = axis == 0 ? dir.x : dir.y;
					float lo = axis == 0 ? min.x : min.y, hi = axis == 0 ? max.x : max.y;
					if (Math.Abs (d) < 1e-6f) {
						if (o < lo || o > hi) {
							return (RaycastHit2D?)null;
						}
					} else {
						float t1 = (lo - o) / d, t2 = (hi - o) / d;
						enter = Math.Max (enter, Math.Min (t1, t2));
						leave = Math.Min (leave, Math.Max (t1, t2));
					}
				}
				return enter <= leave ? new RaycastHit2D { collider = c, distance = enter, point = origin + dir * enter } : (RaycastHit2D?)null;
			}).Where (h => h != null).Select (h => h.Value).OrderBy (h => h.distance).ToArray ();
		}

		public static Collider2D[] OverlapCircleAll (Vector2 point, float radius, int layerMask)
		{
			return InMask (layerMask).Where (c => {
				Vector2 min = c.min, max = c.max;
				var nearest = new Vector2 (Mathf.Clamp (point.x, min.x, max.x), Mathf.Clamp (point.y, min.y, max.y));
				return (nearest - point).magnitude <= radius;
			}).ToArray ();
		}
	}
}
