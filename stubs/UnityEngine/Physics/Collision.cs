// Stand-in for the Unity engine: Collision, the argument of OnCollisionEnter/Stay/Exit.
namespace UnityEngine
{
	public class Collision
	{
		internal Collision(GameObject other, Vector3 impulse)
		{
			gameObject = other;
			this.impulse = impulse;
		}

		public GameObject gameObject { get; }

		public Vector3 impulse { get; }

		internal static Collider ColliderOf(GameObject go)
		{
			return go.GetComponent<Collider>() ?? go.GetComponentInChildren<Collider>(true);
		}
	}
}
