// Stand-in for the Unity engine: Gizmos, GUI and GUIStyle (they draw nothing).
namespace UnityEngine
{
	/// <summary>
	/// Gizmo and GUI calls draw nothing here, unlike Unity.
	/// </summary>
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawRay(Vector3 from, Vector3 direction)
		{
		}

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}

		public static void DrawWireSphere(Vector3 center, float radius)
		{
		}

		public static void DrawWireCube(Vector3 center, Vector3 size)
		{
		}
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; } = Color.black;
	}

	public class GUIStyle
	{
		public GUIStyleState normal { get; set; } = new GUIStyleState();
	}

	public static class GUI
	{
		public static void Label(Rect position, string text, GUIStyle style)
		{
		}
	}
}
