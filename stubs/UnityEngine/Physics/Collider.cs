// Stand-in for the Unity engine: Collider, BoxCollider and SphereCollider (bounds from the transform; no contact detection).
namespace UnityEngine
{
	/// <summary>
	/// Colliders only report axis-aligned bounds worked out from the transform; nothing detects
	/// contacts, unlike Unity.
	/// </summary>
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		public bool isTrigger { get; set; }

		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

		internal static Bounds BoxBounds(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + new Vector3(
					(i & 1) == 0 ? -size.x / 2f : size.x / 2f,
					(i & 2) == 0 ? -size.y / 2f : size.y / 2f,
					(i & 4) == 0 ? -size.z / 2f : size.z / 2f);
				Vector3 p = t.TransformPoint(corner);
				min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
				max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
			}
			return new Bounds((min + max) / 2f, max - min);
		}
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;

		public Vector3 size { get; set; } = Vector3.one;

		public override Bounds bounds => BoxBounds(transform, center, size);
	}

	public sealed class SphereCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;

		public float radius { get; set; } = 0.5f;

		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				float scale = Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
				float r = radius * scale;
				return new Bounds(transform.TransformPoint(center), new Vector3(2f * r, 2f * r, 2f * r));
			}
		}
	}
}
