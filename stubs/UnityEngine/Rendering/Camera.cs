// Stand-in for the Unity engine: Camera (a simple perspective projection onto the screen) and Skybox.
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfHeight = Screen.height / 2f;
			float focal = halfHeight / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			float z = local.z;
			float divisor = Mathf.Abs(z) > 1e-6f ? z : 1e-6f;
			return new Vector3(Screen.width / 2f + local.x / divisor * focal, halfHeight + local.y / divisor * focal, z);
		}
	}

	public sealed class Skybox : Behaviour
	{
		public Material material { get; set; }
	}
}
