// Stand-in for the Unity engine: the host-facing part of the player (scenes, frames, input, contacts, player settings).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum ContactPhase
	{
		Enter,
		Stay,
		Exit
	}

	public static class EngineHost
	{
		private const float DefaultFrameStep = 0.02f;

		private static float s_FrameStep = DefaultFrameStep;

		static EngineHost()
		{
			PersistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
			BundleIdentifier = "com.example.game";
			ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		}

		// scenes

		public static void RegisterScene(string name, Action build) => Engine.RegisterScene(name, build);

		public static void LoadScene(string name) => Engine.LoadSceneNow(name, null);

		public static GameObject MakePrefab(GameObject go) => Engine.MakePrefab(go);

		// frames

		public static float FrameStep
		{
			get => s_FrameStep;
			set => s_FrameStep = value > 0f ? value : DefaultFrameStep;
		}

		public static void Frame() => Engine.Frame(s_FrameStep);

		// input

		public static void KeyDown(KeyCode key) => Input.QueueKey(key, true);

		public static void KeyUp(KeyCode key) => Input.QueueKey(key, false);

		public static void SetTouches(params Touch[] touches) => Input.QueueTouches(touches);

		// physics contacts

		public static void Collide(GameObject a, GameObject b, ContactPhase phase = ContactPhase.Enter, Vector3 impulse = default)
		{
			Msg msg = phase == ContactPhase.Enter ? Msg.OnCollisionEnter : phase == ContactPhase.Stay ? Msg.OnCollisionStay : Msg.OnCollisionExit;
			Collision forA = new Collision(b, impulse);
			Collision forB = new Collision(a, impulse);
			Engine.SendContact(a, msg, forA);
			Engine.SendContact(b, msg, forB);
		}

		public static void Trigger(GameObject trigger, GameObject other, ContactPhase phase = ContactPhase.Enter)
		{
			Msg msg = phase == ContactPhase.Enter ? Msg.OnTriggerEnter : phase == ContactPhase.Stay ? Msg.OnTriggerStay : Msg.OnTriggerExit;
			Collider triggerCollider = Collision.ColliderOf(trigger);
			Collider otherCollider = Collision.ColliderOf(other);
			Engine.SendContact(trigger, msg, otherCollider);
			Engine.SendContact(other, msg, triggerCollider);
		}

		// player settings

		public static void SetScreenSize(int width, int height)
		{
			Screen.s_Width = width;
			Screen.s_Height = height;
		}

		public static string PersistentDataPath { get; set; }

		public static string BundleIdentifier { get; set; }

		public static string ResourcesPath { get; set; }

		public static bool QuitRequested { get; internal set; }

		public static List<string> Log { get; } = new List<string>();

		public static void Reset()
		{
			s_FrameStep = DefaultFrameStep;
			Engine.Reset();
			Time.Reset();
			Input.Reset();
			Physics.Reset();
			SceneManager.Reset();
			Social.Reset();
			Gizmos.color = Color.white;
			Log.Clear();
			QuitRequested = false;
		}
	}
}
