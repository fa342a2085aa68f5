// Stand-in for the Unity engine: Camera (a simple perspective projection onto the screen) and Skybox.
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;

		public float nearClipPlane { get; set; } = 0.3f;

		public float farClipPlane { get; set; } = 1000f;

		public float aspect => (float)Screen.width / Screen.height;

		public int pixelWidth => Screen.width;

		public int pixelHeight => Screen.height;

		public static Camera main
		{
			get
			{
				foreach (Object o in Engine.FindObjects(typeof(Camera)))
				{
					Camera cam = (Camera)o;
					if (cam.isActiveAndEnabled && cam.CompareTag("MainCamera"))
					{
						return cam;
					}
				}
				return null;
			}
		}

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
