// Stand-in for the Unity engine: Rigidbody (forces change the velocity; gravity and velocity move it each fixed step).
using System;

namespace UnityEngine
{
	public sealed class Rigidbody : Component
	{
		[NonSerialized]
		private Vector3 m_Velocity;

		private bool m_IsKinematic;

		public float drag { get; set; }

		// A body made kinematic stops: it moves only when its transform is set.
		public bool isKinematic
		{
			get => m_IsKinematic;
			set
			{
				m_IsKinematic = value;
				if (value)
				{
					m_Velocity = Vector3.zero;
				}
			}
		}

		public bool useGravity { get; set; } = true;

		public Vector3 velocity
		{
			get => m_Velocity;
			set => m_Velocity = value;
		}

		public Vector3 position
		{
			get => transform.position;
			set => transform.position = value;
		}

		public Quaternion rotation
		{
			get => transform.rotation;
			set => transform.rotation = value;
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic)
			{
				return;
			}
			velocity = m_Velocity + Change(force, mode);
		}

		private Vector3 Change(Vector3 f, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force:
				case ForceMode.Acceleration:
					return f * Time.fixedDeltaTime;
				default:
					return f;
			}
		}

		internal void Integrate(float dt)
		{
			if (isKinematic)
			{
				return;
			}
			if (useGravity)
			{
				m_Velocity += Physics.gravity * dt;
			}
			if (drag > 0f)
			{
				m_Velocity *= Mathf.Clamp01(1f - drag * dt);
			}
			transform.position += m_Velocity * dt;
		}
	}
}
