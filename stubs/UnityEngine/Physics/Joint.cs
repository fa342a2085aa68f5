// Stand-in for the Unity engine: Joint and the joint kinds a scene may hold (not simulated).
namespace UnityEngine
{
	public class Joint : Component
	{
		public Rigidbody connectedBody { get; set; }

		public Vector3 anchor { get; set; } = Vector3.zero;

		public Vector3 connectedAnchor { get; set; } = Vector3.zero;
	}

	public sealed class HingeJoint : Joint
	{
	}
}
