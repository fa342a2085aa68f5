// Stand-in for the Unity engine: coroutines, yield instructions and Invoke, resumed once per frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current => null;

		public bool MoveNext() => keepWaiting;

		public virtual void Reset()
		{
		}
	}

	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		private double m_WaitUntil = -1;

		public WaitForSecondsRealtime(float time)
		{
			waitTime = time;
		}

		public float waitTime { get; set; }

		public override bool keepWaiting
		{
			get
			{
				// Measures Time.s_UnscaledTime here, unlike Unity, which measures real time since
				// startup.
				if (m_WaitUntil < 0)
				{
					m_WaitUntil = Time.s_UnscaledTime + waitTime;
				}
				bool wait = Time.s_UnscaledTime < m_WaitUntil - Coroutines.TimeEpsilon;
				if (!wait)
				{
					m_WaitUntil = -1;
				}
				return wait;
			}
		}
	}

	/// <summary>
	/// Has only isDone here; Unity's AsyncOperation also offers progress, allowSceneActivation and
	/// a completed event.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;
		internal int m_YieldFrame;
		internal double m_WaitUntil;
		internal bool m_Done;
	}

	internal static class Coroutines
	{
		internal const double TimeEpsilon = 1e-6;

		private sealed class PendingInvoke
		{
			public MonoBehaviour owner;
			public string method;
			public double time;
		}

		private static List<Coroutine> s_Running = new List<Coroutine>();
		private static List<PendingInvoke> s_Invokes = new List<PendingInvoke>();

		internal static void Reset()
		{
			s_Running = new List<Coroutine>();
			s_Invokes = new List<PendingInvoke>();
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null)
			{
				throw new NullReferenceException("routine is null");
			}
			if (!Engine.IsLive(owner.m_GameObject) || !owner.m_GameObject.activeInHierarchy || owner.m_Destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_Owner = owner };
			c.m_Stack.Push(routine);
			s_Running.Add(c);
			Step(c);
			return c;
		}

		private static void Step(Coroutine c)
		{
			while (!c.m_Done)
			{
				IEnumerator top = c.m_Stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					c.m_Done = true;
					return;
				}
				if (c.m_Done)
				{
					return;
				}
				if (!more)
				{
					c.m_Stack.Pop();
					if (c.m_Stack.Count == 0)
					{
						c.m_Done = true;
						ResumeWaiters(c);
						return;
					}
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested)
				{
					c.m_Stack.Push(nested);
					continue;
				}
				if (current is Coroutine awaited && awaited.m_Done)
				{
					continue;
				}
				c.m_Wait = current;
				c.m_YieldFrame = Time.s_FrameCount;
				if (current is WaitForSeconds w)
				{
					c.m_WaitUntil = Time.s_Time + w.m_Seconds;
				}
				return;
			}
		}

		private static void ResumeWaiters(Coroutine finished)
		{
			foreach (Coroutine waiter in s_Running.ToArray())
			{
				if (!waiter.m_Done && ReferenceEquals(waiter.m_Wait, finished) && !waiter.m_Owner.m_Destroyed)
				{
					waiter.m_Wait = null;
					Step(waiter);
				}
			}
		}

		private static bool Ready(Coroutine c)
		{
			if (Time.s_FrameCount <= c.m_YieldFrame)
			{
				return false;
			}
			switch (c.m_Wait)
			{
				case WaitForSeconds _:
					return Time.s_Time >= c.m_WaitUntil - TimeEpsilon;
				case AsyncOperation op:
					return op.isDone;
				case Coroutine other:
					return other.m_Done;
				default:
					return true;
			}
		}

		internal static void RunFrame()
		{
			int count = s_Running.Count;
			for (int i = 0; i < count; i++)
			{
				Coroutine c = s_Running[i];
				if (c.m_Done)
				{
					continue;
				}
				if (c.m_Owner.m_Destroyed)
				{
					c.m_Done = true;
					continue;
				}
				if (Ready(c))
				{
					Step(c);
				}
			}
			s_Running.RemoveAll(c => c.m_Done);

			List<PendingInvoke> due = new List<PendingInvoke>();
			foreach (PendingInvoke p in s_Invokes)
			{
				if (p.time <= Time.s_Time + TimeEpsilon)
				{
					due.Add(p);
				}
			}
			foreach (PendingInvoke p in due)
			{
				if (!s_Invokes.Remove(p) || p.owner.m_Destroyed)
				{
					continue;
				}
				CallByName(p.owner, p.method);
			}
			s_Invokes.RemoveAll(p => p.owner.m_Destroyed);
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine c in s_Running)
			{
				if (ReferenceEquals(c.m_Owner, owner))
				{
					c.m_Done = true;
				}
			}
		}

		internal static void Invoke(MonoBehaviour owner, string methodName, float time)
		{
			s_Invokes.Add(new PendingInvoke { owner = owner, method = methodName, time = Time.s_Time + time });
		}

		internal static bool IsInvoking(MonoBehaviour owner, string methodName)
		{
			foreach (PendingInvoke p in s_Invokes)
			{
				if (ReferenceEquals(p.owner, owner) && (methodName == null || p.method == methodName))
				{
					return true;
				}
			}
			return false;
		}

		internal static void CancelInvoke(MonoBehaviour owner, string methodName)
		{
			s_Invokes.RemoveAll(p => ReferenceEquals(p.owner, owner) && (methodName == null || p.method == methodName));
		}

		private static void CallByName(MonoBehaviour owner, string methodName)
		{
			for (Type t = owner.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo mi = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (mi != null)
				{
					Messages.Call(owner, mi, null);
					return;
				}
			}
			Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + methodName + " couldn't be called.");
		}
	}
}
