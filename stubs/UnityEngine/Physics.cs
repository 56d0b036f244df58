// Stand-in for the Unity engine's physics: a CharacterController that moves its transform, box
// colliders (axis-aligned, in world units) and a ray test against them. Only the called members.

namespace UnityEngine
{
	public class Collider : Component
	{
	}

	/// <summary>
	/// An axis-aligned box around the transform's position (rotation and scale are not applied).
	/// </summary>
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = new Vector3(1f, 1f, 1f);
	}

	/// <summary>
	/// Moves its transform by the motion given; the field keeps its walls in its own map lines, so
	/// nothing here blocks a move.
	/// </summary>
	public class CharacterController : Collider
	{
		public void Move(Vector3 motion)
		{
			transform.position = transform.position + motion;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>
		/// True if the ray from origin along direction meets an active box collider within
		/// maxDistance; hitInfo holds the nearest hit.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			float o0 = origin.x, o1 = origin.y, o2 = origin.z;
			float d0 = direction.x, d1 = direction.y, d2 = direction.z;
			foreach (GameObject go in EngineLoop.AllObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (BoxCollider box in go.GetComponents<BoxCollider>())
				{
					Vector3 c = go.transform.position + box.center;
					float tMin = 0f, tMax = maxDistance;
					if (!Slab(o0, d0, c.x - box.size.x / 2f, c.x + box.size.x / 2f, ref tMin, ref tMax)) continue;
					if (!Slab(o1, d1, c.y - box.size.y / 2f, c.y + box.size.y / 2f, ref tMin, ref tMax)) continue;
					if (!Slab(o2, d2, c.z - box.size.z / 2f, c.z + box.size.z / 2f, ref tMin, ref tMax)) continue;
					if (found && tMin >= hitInfo.distance) continue;
					found = true;
					hitInfo.distance = tMin;
					hitInfo.point = origin + direction * tMin;
					hitInfo.collider = box;
				}
			}
			return found;
		}

		private static bool Slab(float o, float d, float min, float max, ref float tMin, ref float tMax)
		{
			if (d == 0f) return o >= min && o <= max;
			float t0 = (min - o) / d, t1 = (max - o) / d;
			if (t0 > t1) { float t = t0; t0 = t1; t1 = t; }
			if (t0 > tMin) tMin = t0;
			if (t1 < tMax) tMax = t1;
			return tMin <= tMax;
		}
	}
}
