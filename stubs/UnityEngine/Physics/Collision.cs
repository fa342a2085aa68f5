// Stand-in for the Unity engine: Collision, the argument of OnCollisionEnter/Stay/Exit.
namespace UnityEngine
{
	public class Collision
	{
		internal Collision(GameObject other, GameObject self, Vector3 impulse)
		{
			gameObject = other;
			collider = ColliderOf(other);
			rigidbody = other.GetComponent<Rigidbody>();
			this.impulse = impulse;
			Rigidbody own = self.GetComponent<Rigidbody>();
			relativeVelocity = (own != null ? own.velocity : Vector3.zero) - (rigidbody != null ? rigidbody.velocity : Vector3.zero);
		}

		public GameObject gameObject { get; }

		public Collider collider { get; }

		public Rigidbody rigidbody { get; }

		public Transform transform => gameObject.transform;

		public Vector3 impulse { get; }

		public Vector3 relativeVelocity { get; }

		internal static Collider ColliderOf(GameObject go)
		{
			return go.GetComponent<Collider>() ?? go.GetComponentInChildren<Collider>(true);
		}
	}
}
