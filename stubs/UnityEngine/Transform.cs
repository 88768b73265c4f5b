// Stand-in for the Unity engine (not Unity's code): Transform with world position, scale, rotation and parenting.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component
	{
		Transform localParent;
		List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get { return localParent; } set { SetParent(value); } }
		public Transform root { get { return localParent is null ? this : localParent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>
		/// Keeps only the world position: local rotation and scale stay as they were, so the world
		/// rotation and scale change with the new parent, whereas Unity's SetParent keeps those too
		/// by default.
		/// </summary>
		public void SetParent(Transform p)
		{
			Vector3 world = position;
			localParent?.children.Remove(this);
			localParent = p;
			p?.children.Add(this);
			position = world;
		}

		// Hands the place, the parent and the children over to the RectTransform that replaces this one.
		internal void HandOver(Transform t)
		{
			t.localPosition = localPosition; t.localScale = localScale; t.localRotation = localRotation;
			t.localParent = localParent;
			if (!(localParent is null)) localParent.children[localParent.children.IndexOf(this)] = t;
			t.children = children;
			foreach (Transform c in children) c.localParent = t;
		}

		// Parenting that keeps the local position, as a copied hierarchy needs.
		internal void Attach(Transform p)
		{
			localParent = p;
			p.children.Add(this);
		}

		/// <summary>
		/// Ignores the parents' rotation, unlike Unity, where a rotated parent also turns the
		/// child's offset.
		/// </summary>
		public Vector3 position
		{
			get {
				if (localParent is null) return localPosition;
				Vector3 s = localParent.lossyScale;
				return localParent.position + new Vector3(localPosition.x * s.x, localPosition.y * s.y, localPosition.z * s.z);
			}
			set {
				if (localParent is null) { localPosition = value; return; }
				Vector3 s = localParent.lossyScale, d = value - localParent.position;
				localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}

		public Vector3 lossyScale
		{
			get {
				if (localParent is null) return localScale;
				Vector3 s = localParent.lossyScale;
				return new Vector3(localScale.x * s.x, localScale.y * s.y, localScale.z * s.z);
			}
		}

		public Quaternion rotation
		{
			get { return localParent is null ? localRotation : localParent.rotation * localRotation; }
			set { localRotation = localParent is null ? value : Quaternion.Inverse(localParent.rotation) * value; }
		}

		public void Translate(Vector3 translation) { position += translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/')) {
				t = t.children.FirstOrDefault(c => c.gameObject.name == part && !c.destroyed);
				if (t is null) return null;
			}
			return t;
		}

		internal IEnumerable<Transform> SelfAndDescendants()
		{
			yield return this;
			foreach (Transform c in children.ToArray())
				foreach (Transform d in c.SelfAndDescendants()) yield return d;
		}

		internal bool PathEndsWith(string path)
		{
			if (!path.Contains("/")) return false;
			string full = gameObject.name;
			for (Transform t = localParent; t != null; t = t.localParent) full = t.gameObject.name + "/" + full;
			return ("/" + full).EndsWith("/" + path.TrimStart('/'));
		}
	}

	public class RectTransform : Transform { }
}
