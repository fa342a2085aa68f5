// Stand-in for the Unity engine: Input (keys and touches given by the host, taking effect on the next frame).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48,
		Alpha1 = 49,
		Alpha2 = 50,
		Alpha3 = 51,
		Alpha4 = 52,
		Alpha5 = 53,
		Alpha6 = 54,
		Alpha7 = 55,
		Alpha8 = 56,
		Alpha9 = 57,
		A = 97,
		B = 98,
		C = 99,
		D = 100,
		E = 101,
		F = 102,
		G = 103,
		H = 104,
		I = 105,
		J = 106,
		K = 107,
		L = 108,
		M = 109,
		N = 110,
		O = 111,
		P = 112,
		Q = 113,
		R = 114,
		S = 115,
		T = 116,
		U = 117,
		V = 118,
		W = 119,
		X = 120,
		Y = 121,
		Z = 122,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		private static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
		private static readonly List<(KeyCode key, bool down)> s_PendingKeys = new List<(KeyCode, bool)>();
		private static Touch[] s_Touches = new Touch[0];
		private static Touch[] s_PendingTouches;

		internal static void Reset()
		{
			s_Held.Clear();
			s_Down.Clear();
			s_Up.Clear();
			s_PendingKeys.Clear();
			s_Touches = new Touch[0];
			s_PendingTouches = null;
		}

		internal static void QueueKey(KeyCode key, bool down) => s_PendingKeys.Add((key, down));

		internal static void QueueTouches(Touch[] touches) => s_PendingTouches = (Touch[])(touches ?? new Touch[0]).Clone();

		internal static void BeginFrame()
		{
			s_Down.Clear();
			s_Up.Clear();
			foreach ((KeyCode key, bool down) in s_PendingKeys)
			{
				if (down)
				{
					s_Down.Add(key);
					s_Held.Add(key);
				}
				else
				{
					s_Up.Add(key);
					s_Held.Remove(key);
				}
			}
			s_PendingKeys.Clear();
			if (s_PendingTouches != null)
			{
				s_Touches = s_PendingTouches;
				s_PendingTouches = null;
			}
		}

		public static bool GetKey(KeyCode key) => s_Held.Contains(key);

		public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);

		public static bool GetKeyUp(KeyCode key) => s_Up.Contains(key);

		public static Touch[] touches => (Touch[])s_Touches.Clone();

		public static int touchCount => s_Touches.Length;

		public static Touch GetTouch(int index) => s_Touches[index];
	}
}
