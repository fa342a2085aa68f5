// Stand-in for the Unity engine: finds and sends the script messages (Awake, Update, OnCollisionEnter, ...) by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal enum Msg
	{
		Awake,
		OnEnable,
		Start,
		Update,
		FixedUpdate,
		LateUpdate,
		OnGUI,
		OnDisable,
		OnDestroy,
		OnCollisionEnter,
		OnCollisionStay,
		OnCollisionExit,
		OnTriggerEnter,
		OnTriggerStay,
		OnTriggerExit
	}

	internal static class Messages
	{
		private static readonly int s_Count = Enum.GetValues(typeof(Msg)).Length;
		private static readonly Dictionary<Type, MethodInfo[]> s_Cache = new Dictionary<Type, MethodInfo[]>();
		private static readonly object[] s_NoArgs = new object[0];

		private static MethodInfo[] Table(Type type)
		{
			if (s_Cache.TryGetValue(type, out MethodInfo[] table))
			{
				return table;
			}
			table = new MethodInfo[s_Count * 2];
			for (int i = 0; i < s_Count; i++)
			{
				string name = ((Msg)i).ToString();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					MethodInfo found = null;
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition)
						{
							found = mi;
							break;
						}
					}
					if (found != null)
					{
						table[i] = found;
						table[s_Count + i] = found.GetParameters().Length == 1 ? found : null;
						break;
					}
				}
			}
			s_Cache[type] = table;
			return table;
		}

		internal static void Send(MonoBehaviour target, Msg msg, object arg = null)
		{
			MethodInfo[] table = Table(target.GetType());
			MethodInfo mi = table[(int)msg];
			if (mi == null)
			{
				return;
			}
			object result = Call(target, mi, table[s_Count + (int)msg] != null ? new[] { arg } : s_NoArgs);
			if (msg == Msg.Start && result is IEnumerator routine && !target.m_Destroyed)
			{
				target.StartCoroutine(routine);
			}
		}

		internal static object Call(MonoBehaviour target, MethodInfo mi, object[] args)
		{
			try
			{
				return mi.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
		}
	}
}
