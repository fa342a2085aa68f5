// Stand-in for the Unity engine: Object, the base of everything the engine owns (null when destroyed).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private static int s_NextInstanceID;

		internal int m_InstanceID;
		internal bool m_Destroyed;
		internal bool m_Destroying;
		private string m_Name = "";

		public Object()
		{
			m_InstanceID = ++s_NextInstanceID;
		}

		public string name
		{
			get => GetName();
			set => SetName(value);
		}

		internal virtual string GetName() => m_Name;

		internal virtual void SetName(string value) => m_Name = value ?? "";

		public int GetInstanceID() => m_InstanceID;

		public override int GetHashCode() => m_InstanceID;

		public override bool Equals(object other)
		{
			if (other == null)
			{
				return IsNull(this);
			}
			if (other is Object o)
			{
				return this == o;
			}
			return false;
		}

		public override string ToString()
		{
			return m_Destroyed ? "null" : name + " (" + GetType().FullName + ")";
		}

		internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x);
			bool yNull = IsNull(y);
			if (xNull || yNull)
			{
				return xNull && yNull;
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) => !(x == y);

		public static implicit operator bool(Object exists) => !IsNull(exists);

		internal Object ShallowClone()
		{
			Object copy = (Object)MemberwiseClone();
			copy.m_InstanceID = ++s_NextInstanceID;
			copy.m_Destroyed = false;
			return copy;
		}

		public static void Destroy(Object obj) => Engine.ScheduleDestroy(obj, 0f);

		public static void Destroy(Object obj, float t) => Engine.ScheduleDestroy(obj, t);

		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

		public static void DontDestroyOnLoad(Object target) => Engine.DontDestroyOnLoad(target);

		public static Object Instantiate(Object original) => Cloner.Clone(original, null, false, null);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
			=> Cloner.Clone(original, null, true, (position, rotation));

		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
			=> (T)Instantiate((Object)original, position, rotation);

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> result = new List<T>();
			foreach (Object o in Engine.FindObjects(typeof(T)))
			{
				result.Add((T)o);
			}
			return result.ToArray();
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Engine.FindObjects(type))
			{
				return o;
			}
			return null;
		}
	}
}
