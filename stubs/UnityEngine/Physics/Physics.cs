// Stand-in for the Unity engine: Physics (gravity, a plain integration step, OverlapSphere from collider bounds) and ForceMode.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force = 0,
		Impulse = 1,
		VelocityChange = 2,
		Acceleration = 5
	}

	public static class Physics
	{
		private static readonly Vector3 s_DefaultGravity = new Vector3(0f, -9.81f, 0f);

		public static Vector3 gravity { get; set; } = s_DefaultGravity;

		internal static void Reset()
		{
			gravity = s_DefaultGravity;
		}

		internal static void Step(float dt)
		{
			foreach (Component c in Engine.s_Components.ToArray())
			{
				if (c is Rigidbody rb && !rb.m_Destroyed && Engine.IsLive(rb.m_GameObject) && rb.m_GameObject.activeInHierarchy)
				{
					rb.Integrate(dt);
				}
			}
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) => OverlapSphere(position, radius, -1);

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			List<Collider> result = new List<Collider>();
			foreach (Component c in Engine.s_Components.ToArray())
			{
				if (c is Collider col && !col.m_Destroyed && col.enabled && Engine.IsLive(col.m_GameObject)
					&& col.m_GameObject.activeInHierarchy && (layerMask & (1 << col.m_GameObject.layer)) != 0)
				{
					// Unity tests the collider's real shape; this stub tests its axis-aligned
					// bounds, so a sphere's box corners count.
					Bounds b = col.bounds;
					Vector3 closest = b.ClosestPoint(position);
					if ((closest - position).sqrMagnitude <= radius * radius)
					{
						result.Add(col);
					}
				}
			}
			return result.ToArray();
		}
	}
}
