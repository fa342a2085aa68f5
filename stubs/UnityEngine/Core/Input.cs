// Stand-in for the Unity engine: Input (keys and touches given by the host, taking effect on the next frame).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only these keys are defined, with Unity's numbers; Unity has many more.
	/// </summary>
	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		Space = 32,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276
	}

	public enum TouchPhase
	{
		/// <summary>
		/// Only Moved exists here, with Unity's value; Unity also has Began, Stationary, Ended and
		/// Canceled.
		/// </summary>
		Moved = 1
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		private static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
		private static readonly List<(KeyCode key, bool down)> s_PendingKeys = new List<(KeyCode, bool)>();
		private static Touch[] s_Touches = new Touch[0];
		private static Touch[] s_PendingTouches;

		internal static void Reset()
		{
			s_Down.Clear();
			s_Up.Clear();
			s_PendingKeys.Clear();
			s_Touches = new Touch[0];
			s_PendingTouches = null;
		}

		internal static void QueueKey(KeyCode key, bool down) => s_PendingKeys.Add((key, down));

		internal static void QueueTouches(Touch[] touches) => s_PendingTouches = (Touch[])touches.Clone();

		internal static void BeginFrame()
		{
			s_Down.Clear();
			s_Up.Clear();
			foreach ((KeyCode key, bool down) in s_PendingKeys)
			{
				if (down)
				{
					s_Down.Add(key);
				}
				else
				{
					s_Up.Add(key);
				}
			}
			s_PendingKeys.Clear();
			if (s_PendingTouches != null)
			{
				s_Touches = s_PendingTouches;
				s_PendingTouches = null;
			}
		}

		public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);

		public static bool GetKeyUp(KeyCode key) => s_Up.Contains(key);

		public static Touch[] touches => (Touch[])s_Touches.Clone();

		public static int touchCount => s_Touches.Length;
	}
}
