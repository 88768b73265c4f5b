// Stand-in for the Unity engine (not Unity's code): a plain 2D physics. Velocity moves the body each
// physics step, forces change velocity, Linecast tests box colliders; contacts are reported by the Host.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float rotation;

		public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			// A body of mass 1: an impulse is the change of velocity, a force acts over one physics step.
			velocity += mode == ForceMode2D.Impulse ? force : force * Time.fixedDeltaTime;
		}
		public void MoveRotation(float angle)
		{
			rotation = angle;
			transform.rotation = Quaternion.Euler(0, 0, angle);
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Transform transform { get { return collider?.transform; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public struct LayerMask
	{
		internal static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		public static int NameToLayer(string name)
		{
			if (!names.Contains(name)) names.Add(name);
			return names.IndexOf(name);
		}
		public static int GetMask(params string[] layerNames) { return layerNames.Aggregate(0, (m, n) => m | 1 << NameToLayer(n)); }
	}

	public static class Physics2D
	{
		// The first enabled box collider on the mask's layers that the segment crosses, nearest the start.
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			RaycastHit2D best = new RaycastHit2D();
			float bestT = float.MaxValue;
			foreach (BoxCollider2D box in Object.FindObjectsOfType<BoxCollider2D>()) {
				if ((layerMask & 1 << box.gameObject.layer) == 0) continue;
				Vector3 s = box.transform.lossyScale, p = box.transform.position;
				Vector2 c = new Vector2(p.x + box.offset.x * s.x, p.y + box.offset.y * s.y);
				Vector2 half = new Vector2(System.Math.Abs(box.size.x * s.x) / 2, System.Math.Abs(box.size.y * s.y) / 2);
				if (Clip(start, end, c - half, c + half, out float t) && t < bestT) {
					bestT = t;
					best = new RaycastHit2D { collider = box };
				}
			}
			return best;
		}

		static bool Clip(Vector2 a, Vector2 b, Vector2 min, Vector2 max, out float tEnter)
		{
			float t0 = 0, t1 = 1;
			float[] d = { b.x - a.x, b.y - a.y }, o = { a.x, a.y }, lo = { min.x, min.y }, hi = { max.x, max.y };
			for (int i = 0; i < 2; i++) {
				if (System.Math.Abs(d[i]) < 1e-9f) {
					if (o[i] < lo[i] || o[i] > hi[i]) { tEnter = 0; return false; }
					continue;
				}
				float ta = (lo[i] - o[i]) / d[i], tb = (hi[i] - o[i]) / d[i];
				if (ta > tb) { float x = ta; ta = tb; tb = x; }
				t0 = System.Math.Max(t0, ta);
				t1 = System.Math.Min(t1, tb);
			}
			tEnter = t0;
			return t0 <= t1;
		}

		// One physics step: velocity moves each live body.
		internal static void Step()
		{
			foreach (GameObject g in World.Live().Where(g => g.activeInHierarchy))
				foreach (Rigidbody2D body in g.components.OfType<Rigidbody2D>().Where(b => !b.destroyed))
					body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
		}
	}
}
