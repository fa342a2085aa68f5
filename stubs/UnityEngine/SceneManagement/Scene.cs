// Stand-in for the Unity engine: Scene and SceneManager (scenes are built by the host's registered builders).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal readonly SceneData m_Data;

		internal Scene(SceneData data)
		{
			m_Data = data;
		}

		public string name => m_Data?.name;

		public int handle => m_Data?.handle ?? 0;

		public GameObject[] GetRootGameObjects()
		{
			List<GameObject> roots = new List<GameObject>();
			if (m_Data != null)
			{
				foreach (GameObject go in m_Data.roots)
				{
					if (!go.m_Destroyed)
					{
						roots.Add(go);
					}
				}
			}
			return roots.ToArray();
		}

		/// <summary>
		/// Two scenes are equal here when they share the same data object, whereas Unity compares
		/// scene handles.
		/// </summary>
		public static bool operator ==(Scene a, Scene b) => ReferenceEquals(a.m_Data, b.m_Data);

		public static bool operator !=(Scene a, Scene b) => !(a == b);

		public override bool Equals(object other) => other is Scene s && this == s;

		public override int GetHashCode() => handle;
	}

	public static class SceneManager
	{
		public static event UnityAction<Scene, Scene> activeSceneChanged;

		internal static void Reset()
		{
			activeSceneChanged = null;
		}

		internal static void RaiseActiveSceneChanged(Scene previous, Scene next)
		{
			UnityAction<Scene, Scene> handlers = activeSceneChanged;
			if (handlers == null)
			{
				return;
			}
			foreach (UnityAction<Scene, Scene> handler in handlers.GetInvocationList())
			{
				try
				{
					handler(previous, next);
				}
				catch (System.Exception e)
				{
					Debug.LogException(e);
				}
			}
		}

		public static Scene GetActiveScene() => new Scene(Engine.s_ActiveScene);

		public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.RequestLoad(sceneName);
	}
}
