// Stand-in for the Unity engine: Rigidbody (forces change the velocity; gravity and velocity move it each fixed step).
using System;

namespace UnityEngine
{
	public sealed class Rigidbody : Component
	{
		private float m_Mass = 1f;
		[NonSerialized]
		private Vector3 m_Velocity;
		[NonSerialized]
		private Vector3 m_AngularVelocity;
		[NonSerialized]
		private bool m_Sleeping;

		public float mass
		{
			get => m_Mass;
			set => m_Mass = value > 0f ? value : 1e-7f;
		}

		private bool m_IsKinematic;

		public float drag { get; set; }

		public float angularDrag { get; set; } = 0.05f;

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
					m_AngularVelocity = Vector3.zero;
				}
			}
		}

		public bool useGravity { get; set; } = true;

		public Vector3 velocity
		{
			get => m_Velocity;
			set
			{
				m_Velocity = value;
				m_Sleeping = false;
			}
		}

		public Vector3 angularVelocity
		{
			get => m_AngularVelocity;
			set
			{
				m_AngularVelocity = value;
				m_Sleeping = false;
			}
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

		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce(new Vector3(x, y, z), mode);

		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic)
			{
				return;
			}
			angularVelocity = m_AngularVelocity + Change(torque, mode);
		}

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
		{
			Vector3 direction = position - explosionPosition;
			float distance = direction.magnitude;
			if (explosionRadius > 0f && distance > explosionRadius)
			{
				return;
			}
			if (upwardsModifier != 0f)
			{
				direction = position - (explosionPosition + Vector3.down * upwardsModifier);
			}
			float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
			Vector3 unit = direction.sqrMagnitude > 0f ? direction.normalized : Vector3.up;
			AddForce(unit * explosionForce * falloff, mode);
		}

		public void MovePosition(Vector3 position) => this.position = position;

		public void MoveRotation(Quaternion rotation) => this.rotation = rotation;

		public void Sleep()
		{
			m_Sleeping = true;
			m_Velocity = Vector3.zero;
			m_AngularVelocity = Vector3.zero;
		}

		public void WakeUp() => m_Sleeping = false;

		public bool IsSleeping() => m_Sleeping;

		private Vector3 Change(Vector3 f, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force:
					return f * Time.fixedDeltaTime / m_Mass;
				case ForceMode.Acceleration:
					return f * Time.fixedDeltaTime;
				case ForceMode.Impulse:
					return f / m_Mass;
				default:
					return f;
			}
		}

		internal void Integrate(float dt)
		{
			if (isKinematic || m_Sleeping)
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
			float w = m_AngularVelocity.magnitude;
			if (w > 0f)
			{
				transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, m_AngularVelocity / w) * transform.rotation;
				m_AngularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
			}
		}
	}
}
