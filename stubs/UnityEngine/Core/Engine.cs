// Stand-in for the Unity engine: the player loop (registries, lifecycle, destruction, scenes, frames).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal sealed class SceneData
	{
		private static int s_NextHandle;

		public readonly string name;
		public readonly int handle;
		public bool isLoaded = true;
		public readonly List<GameObject> roots = new List<GameObject>();

		public SceneData(string name)
		{
			this.name = name;
			handle = ++s_NextHandle;
		}
	}

	internal static class Engine
	{
		internal static List<GameObject> s_GameObjects;
		internal static List<Component> s_Components;
		internal static List<MonoBehaviour> s_Behaviours;
		private static List<MonoBehaviour> s_StartQueue;
		internal static SceneData s_ActiveScene;
		internal static SceneData s_DdolScene;
		private static SceneData s_BuildScene;
		private static int s_BuildDepth;
		private static List<Component> s_BuildList;
		internal static bool s_Detached;
		private static Dictionary<string, Action> s_SceneBuilders;
		private static List<(string name, AsyncOperation op)> s_PendingLoads;
		private static List<(Object obj, double time)> s_PendingDestroys;

		static Engine()
		{
			Reset();
		}

		internal static void Reset()
		{
			if (s_GameObjects != null)
			{
				foreach (GameObject go in s_GameObjects)
				{
					go.m_Destroyed = true;
					foreach (Component c in go.m_Components)
					{
						c.m_Destroyed = true;
					}
				}
			}
			s_GameObjects = new List<GameObject>();
			s_Components = new List<Component>();
			s_Behaviours = new List<MonoBehaviour>();
			s_StartQueue = new List<MonoBehaviour>();
			s_ActiveScene = new SceneData("");
			s_DdolScene = new SceneData("DontDestroyOnLoad");
			s_BuildScene = null;
			s_BuildDepth = 0;
			s_BuildList = new List<Component>();
			s_Detached = false;
			s_SceneBuilders = new Dictionary<string, Action>();
			s_PendingLoads = new List<(string, AsyncOperation)>();
			s_PendingDestroys = new List<(Object, double)>();
			Coroutines.Reset();
		}

		internal static bool IsLive(GameObject go)
		{
			return !ReferenceEquals(go, null) && !go.m_Destroyed && go.m_Scene != null && go.m_Scene.isLoaded;
		}

		// ---------- creation ----------

		internal static void RegisterGameObject(GameObject go)
		{
			s_GameObjects.Add(go);
			if (s_Detached)
			{
				return;
			}
			go.m_Scene = s_BuildDepth > 0 ? s_BuildScene : s_ActiveScene;
			go.m_Scene.roots.Add(go);
		}

		internal static Component CreateComponent(GameObject go, Type type, bool runLifecycle)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type))
			{
				throw new ArgumentException("AddComponent requires a Component type, not " + type);
			}
			if (type.IsAbstract)
			{
				Debug.LogError("Cannot add component of type " + type.Name + " because it is abstract.");
				return null;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			s_Components.Add(c);
			if (c is MonoBehaviour mb)
			{
				s_Behaviours.Add(mb);
			}
			if (c is Transform t)
			{
				if (go.m_Transform == null)
				{
					go.m_Transform = t;
				}
				return c;
			}
			if (s_BuildDepth > 0)
			{
				s_BuildList.Add(c);
			}
			else if (runLifecycle)
			{
				UpdateState(c);
			}
			return c;
		}

		// ---------- lifecycle ----------

		internal static void UpdateState(Component c)
		{
			if (c.m_Destroyed || c.m_Destroying || s_BuildDepth > 0 || c is Transform)
			{
				return;
			}
			GameObject go = c.m_GameObject;
			if (!IsLive(go))
			{
				return;
			}
			MonoBehaviour mb = c as MonoBehaviour;
			if (!c.m_Awoken && go.activeInHierarchy)
			{
				c.m_Awoken = true;
				if (mb != null)
				{
					Messages.Send(mb, Msg.Awake);
				}
				if (c.m_Destroyed || c.m_Destroying)
				{
					return;
				}
			}
			bool want = c.m_Awoken && IsLive(go) && go.activeInHierarchy && c.IsEnabledFlag;
			if (want && !c.m_EnabledState)
			{
				c.m_EnabledState = true;
				c.EngineEnabled();
				if (mb != null)
				{
					if (!mb.m_Started && !mb.m_StartQueued)
					{
						mb.m_StartQueued = true;
						mb.m_StartQueuedFrame = Time.s_FrameCount;
						s_StartQueue.Add(mb);
					}
					Messages.Send(mb, Msg.OnEnable);
				}
			}
			else if (!want && c.m_EnabledState)
			{
				c.m_EnabledState = false;
				c.EngineDisabled();
				if (mb != null)
				{
					Messages.Send(mb, Msg.OnDisable);
				}
			}
		}

		internal static void HierarchyActiveChanged(GameObject go, bool activating)
		{
			if (!IsLive(go) || s_BuildDepth > 0)
			{
				return;
			}
			List<GameObject> all = new List<GameObject>();
			CollectSubtree(go, all);
			List<Component> components = new List<Component>();
			foreach (GameObject g in all)
			{
				components.AddRange(g.m_Components);
			}
			Apply(components);
		}

		// Built-in components first, so that scripts see their AudioSources etc. enabled in Awake/OnEnable.
		private static void Apply(List<Component> components)
		{
			foreach (Component c in components)
			{
				if (!(c is MonoBehaviour))
				{
					UpdateState(c);
				}
			}
			foreach (Component c in components)
			{
				if (c is MonoBehaviour mb)
				{
					UpdateState(mb);
					if (!mb.m_GameObject.activeInHierarchy)
					{
						Coroutines.StopAll(mb);
					}
				}
			}
		}

		internal static void ActivateNew(GameObject root)
		{
			if (s_BuildDepth == 0)
			{
				HierarchyActiveChanged(root, true);
			}
		}

		// ---------- hierarchy and scenes ----------

		internal static void Reparent(Transform t, Transform parent)
		{
			GameObject go = t.m_GameObject;
			if (t.m_Parent != null)
			{
				t.m_Parent.m_Children.Remove(t);
			}
			else
			{
				go.m_Scene?.roots.Remove(go);
			}
			t.m_Parent = parent;
			if (parent != null)
			{
				parent.m_Children.Add(t);
				SetScene(go, parent.m_GameObject.m_Scene);
			}
			else
			{
				go.m_Scene?.roots.Add(go);
			}
		}

		internal static void SetScene(GameObject go, SceneData scene)
		{
			go.m_Scene = scene;
			foreach (Transform child in go.m_Transform.m_Children)
			{
				SetScene(child.m_GameObject, scene);
			}
		}

		private static void CollectSubtree(GameObject go, List<GameObject> result)
		{
			result.Add(go);
			foreach (Transform child in go.m_Transform.m_Children)
			{
				CollectSubtree(child.m_GameObject, result);
			}
		}

		internal static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.m_GameObject;
			if (Object.IsNull(go) || go.m_Scene == null || go.m_Scene == s_DdolScene)
			{
				return;
			}
			if (go.m_Transform.m_Parent != null)
			{
				Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
				return;
			}
			go.m_Scene.roots.Remove(go);
			SetScene(go, s_DdolScene);
			s_DdolScene.roots.Add(go);
		}

		internal static GameObject MakePrefab(GameObject go)
		{
			Transform t = go.m_Transform;
			if (t.m_Parent != null)
			{
				t.m_Parent.m_Children.Remove(t);
				t.m_Parent = null;
			}
			else
			{
				go.m_Scene?.roots.Remove(go);
			}
			List<GameObject> all = new List<GameObject>();
			CollectSubtree(go, all);
			foreach (GameObject g in all)
			{
				g.m_Scene = null;
				foreach (Component c in g.m_Components)
				{
					c.m_EnabledState = false;
					if (c is MonoBehaviour mb)
					{
						Coroutines.StopAll(mb);
					}
				}
			}
			return go;
		}

		internal static void RegisterScene(string name, Action build)
		{
			s_SceneBuilders[name] = build;
		}

		internal static bool HasScene(string name) => name != null && s_SceneBuilders.ContainsKey(name);

		internal static AsyncOperation RequestLoad(string name)
		{
			if (!HasScene(name))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
				return null;
			}
			AsyncOperation op = new AsyncOperation();
			s_PendingLoads.Add((name, op));
			return op;
		}

		internal static void LoadSceneNow(string name, AsyncOperation op)
		{
			if (!s_SceneBuilders.TryGetValue(name, out Action build))
			{
				throw new ArgumentException("Scene '" + name + "' is not registered.");
			}
			SceneData old = s_ActiveScene;
			foreach (GameObject root in old.roots.ToArray())
			{
				DestroyNow(root);
			}
			old.isLoaded = false;
			SceneData scene = new SceneData(name);
			s_ActiveScene = scene;
			s_BuildDepth++;
			s_BuildScene = scene;
			List<Component> built;
			try
			{
				// A scene is made by calling the builder registered under its name, unlike Unity,
				// which loads the scene's asset.
				build?.Invoke();
			}
			finally
			{
				s_BuildDepth--;
				s_BuildScene = null;
				built = s_BuildList;
				s_BuildList = new List<Component>();
			}
			Apply(built);
			if (op != null)
			{
				op.isDone = true;
			}
			SceneManagement.SceneManager.RaiseActiveSceneChanged(new SceneManagement.Scene(old), new SceneManagement.Scene(scene));
		}

		// ---------- destruction ----------

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if (Object.IsNull(obj))
			{
				return;
			}
			s_PendingDestroys.Add((obj, Time.s_Time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj) || obj.m_Destroying)
			{
				return;
			}
			switch (obj)
			{
				case GameObject go:
					DestroyGameObject(go);
					break;
				case Transform _:
					Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
					break;
				case Component c:
					DestroyComponent(c);
					break;
				default:
					obj.m_Destroyed = true;
					break;
			}
		}

		private static void DestroyGameObject(GameObject go)
		{
			List<GameObject> all = new List<GameObject>();
			CollectSubtree(go, all);
			foreach (GameObject g in all)
			{
				g.m_Destroying = true;
				foreach (Component c in g.m_Components)
				{
					c.m_Destroying = true;
				}
			}
			foreach (GameObject g in all)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					Disable(c);
				}
			}
			foreach (GameObject g in all)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					if (c.m_Awoken && c is MonoBehaviour mb)
					{
						Messages.Send(mb, Msg.OnDestroy);
					}
				}
			}
			foreach (GameObject g in all)
			{
				foreach (Component c in g.m_Components)
				{
					c.m_Destroyed = true;
					if (c is MonoBehaviour mb)
					{
						Coroutines.StopAll(mb);
						Coroutines.CancelInvoke(mb, null);
					}
				}
				g.m_Destroyed = true;
			}
			Transform t = go.m_Transform;
			if (t.m_Parent != null)
			{
				t.m_Parent.m_Children.Remove(t);
			}
			else
			{
				go.m_Scene?.roots.Remove(go);
			}
		}

		private static void DestroyComponent(Component c)
		{
			c.m_Destroying = true;
			Disable(c);
			if (c.m_Awoken && c is MonoBehaviour mb)
			{
				Messages.Send(mb, Msg.OnDestroy);
			}
			c.m_Destroyed = true;
			c.m_GameObject.m_Components.Remove(c);
			if (c is MonoBehaviour b)
			{
				Coroutines.StopAll(b);
				Coroutines.CancelInvoke(b, null);
			}
		}

		private static void Disable(Component c)
		{
			if (!c.m_EnabledState)
			{
				return;
			}
			c.m_EnabledState = false;
			c.EngineDisabled();
			if (c is MonoBehaviour mb)
			{
				Messages.Send(mb, Msg.OnDisable);
			}
		}

		// ---------- queries ----------

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			if (type == typeof(GameObject) || type == typeof(Object))
			{
				foreach (GameObject go in s_GameObjects.ToArray())
				{
					if (IsLive(go) && go.activeInHierarchy)
					{
						yield return go;
					}
				}
				if (type == typeof(GameObject))
				{
					yield break;
				}
			}
			foreach (Component c in s_Components.ToArray())
			{
				if (!c.m_Destroyed && type.IsInstanceOfType(c) && IsLive(c.m_GameObject) && c.m_GameObject.activeInHierarchy)
				{
					yield return c;
				}
			}
		}

		internal static GameObject FindGameObject(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			bool rooted = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in s_GameObjects)
			{
				if (IsLive(go) && go.activeInHierarchy && MatchesPath(go, parts, rooted))
				{
					return go;
				}
			}
			return null;
		}

		private static bool MatchesPath(GameObject go, string[] parts, bool rooted)
		{
			Transform t = go.m_Transform;
			for (int i = parts.Length - 1; i >= 0; i--)
			{
				if (t == null || t.m_GameObject.name != parts[i])
				{
					return false;
				}
				t = t.m_Parent;
			}
			return !rooted || t == null;
		}

		// ---------- frames ----------

		internal static void Frame(float step)
		{
			Time.BeginFrame(step);
			Input.BeginFrame();
			List<(string name, AsyncOperation op)> loads = s_PendingLoads;
			s_PendingLoads = new List<(string, AsyncOperation)>();
			foreach ((string name, AsyncOperation op) in loads)
			{
				LoadSceneNow(name, op);
			}
			RunStarts();
			// FixedUpdate and one physics step run at most once per frame here, unlike Unity,
			// which runs as many fixed steps as the elapsed time calls for, possibly none.
			if (Time.s_FrameScale > 0f)
			{
				Time.s_InFixed = true;
				try
				{
					CallAll(Msg.FixedUpdate);
					Physics.Step(Time.s_FixedDeltaTime * Time.s_FrameScale);
				}
				finally
				{
					Time.s_InFixed = false;
				}
			}
			CallAll(Msg.Update);
			Coroutines.RunFrame();
			CallAll(Msg.LateUpdate);
			// Called once per frame here, unlike Unity, which calls OnGUI several times a frame,
			// once for each GUI event such as layout and repaint.
			CallAll(Msg.OnGUI);
			AudioSource.Advance(Time.s_UnscaledDeltaTime);
			RunDestroys();
			s_GameObjects.RemoveAll(g => g.m_Destroyed);
			s_Components.RemoveAll(c => c.m_Destroyed);
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
		}

		private static void RunStarts()
		{
			List<MonoBehaviour> queue = s_StartQueue;
			s_StartQueue = new List<MonoBehaviour>();
			foreach (MonoBehaviour mb in queue)
			{
				if (mb.m_Destroyed)
				{
					continue;
				}
				if (mb.m_StartQueuedFrame >= Time.s_FrameCount)
				{
					s_StartQueue.Add(mb);
					continue;
				}
				mb.m_StartQueued = false;
				if (mb.m_Started || !mb.m_EnabledState)
				{
					continue;
				}
				mb.m_Started = true;
				Messages.Send(mb, Msg.Start);
			}
		}

		// Behaviours enabled during a pass wait for the next one.
		private static void CallAll(Msg msg)
		{
			List<MonoBehaviour> due = s_Behaviours.FindAll(mb => !mb.m_Destroyed && mb.m_Started && mb.m_EnabledState);
			foreach (MonoBehaviour mb in due)
			{
				if (!mb.m_Destroyed && mb.m_EnabledState)
				{
					Messages.Send(mb, msg);
				}
			}
		}

		private static void RunDestroys()
		{
			List<(Object obj, double time)> due = new List<(Object, double)>();
			s_PendingDestroys.RemoveAll(p =>
			{
				if (p.time <= Time.s_Time + Coroutines.TimeEpsilon)
				{
					due.Add(p);
					return true;
				}
				return false;
			});
			foreach ((Object obj, double _) in due)
			{
				DestroyNow(obj);
			}
		}

		// ---------- contacts ----------

		internal static void SendContact(GameObject target, Msg msg, object arg)
		{
			if (!IsLive(target) || !target.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in target.m_Components.ToArray())
			{
				if (c is MonoBehaviour mb && !mb.m_Destroyed && mb.m_Awoken)
				{
					Messages.Send(mb, msg, arg);
				}
			}
		}
	}
}
