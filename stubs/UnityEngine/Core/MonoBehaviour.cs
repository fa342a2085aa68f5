// Stand-in for the Unity engine: MonoBehaviour, ScriptableObject (coroutines, Invoke).
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Started;
		internal bool m_StartQueued;
		internal int m_StartQueuedFrame;

		public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine);

		public void Invoke(string methodName, float time) => Coroutines.Invoke(this, methodName, time);

		public bool IsInvoking(string methodName) => Coroutines.IsInvoking(this, methodName);

		public void CancelInvoke() => Coroutines.CancelInvoke(this, null);
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

		public static ScriptableObject CreateInstance(Type type)
		{
			// Only the constructor runs; Unity also calls Awake and OnEnable on the new instance.
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			so.name = "";
			return so;
		}
	}
}
