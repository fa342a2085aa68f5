// Stand-in for the Unity engine: Instantiate, cloning a hierarchy with its serialized fields and references remapped into the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	internal static class Cloner
	{
		private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		private static readonly Assembly s_Engine = typeof(Object).Assembly;

		internal static Object Clone(Object original, Transform parent, bool worldSpace, (Vector3 position, Quaternion rotation)? pose)
		{
			if (Object.IsNull(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = original as GameObject ?? (original as Component)?.m_GameObject;
			if (source == null)
			{
				Object copy = original.ShallowClone();
				copy.name = original.name + "(Clone)";
				return copy;
			}

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<(Component src, Component dst)> components = new List<(Component, Component)>();
			GameObject root;
			Engine.s_Detached = true;
			try
			{
				root = CloneObject(source, null, map, components);
			}
			finally
			{
				Engine.s_Detached = false;
			}
			foreach ((Component src, Component dst) in components)
			{
				CopyComponent(src, dst, map);
			}

			root.name = source.name + "(Clone)";
			Transform rt = root.m_Transform;
			Transform st = source.m_Transform;
			if (parent == null || worldSpace)
			{
				rt.m_LocalPosition = st.position;
				rt.m_LocalRotation = st.rotation;
			}
			SceneData scene = parent != null ? parent.m_GameObject.m_Scene : Engine.s_ActiveScene;
			Engine.SetScene(root, scene);
			if (parent != null)
			{
				rt.m_Parent = parent;
				parent.m_Children.Add(rt);
				if (worldSpace)
				{
					Vector3 p = rt.m_LocalPosition;
					Quaternion r = rt.m_LocalRotation;
					rt.position = p;
					rt.rotation = r;
				}
			}
			else
			{
				scene?.roots.Add(root);
			}
			if (pose.HasValue)
			{
				rt.position = pose.Value.position;
				rt.rotation = pose.Value.rotation;
			}
			if (Engine.IsLive(root))
			{
				Engine.ActivateNew(root);
			}
			return original is GameObject ? root : map[original];
		}

		private static GameObject CloneObject(GameObject source, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> components)
		{
			GameObject go = new GameObject(source.name, source.m_Transform is RectTransform);
			go.tag = source.tag;
			go.layer = source.layer;
			go.m_ActiveSelf = source.m_ActiveSelf;
			go.m_Transform.CopyPoseFrom(source.m_Transform);
			map[source] = go;
			map[source.m_Transform] = go.m_Transform;
			if (parent != null)
			{
				go.m_Transform.m_Parent = parent;
				parent.m_Children.Add(go.m_Transform);
			}
			foreach (Component c in source.m_Components)
			{
				if (c is Transform || c.m_Destroyed)
				{
					continue;
				}
				Component copy = Engine.CreateComponent(go, c.GetType(), false);
				map[c] = copy;
				components.Add((c, copy));
			}
			foreach (Transform child in source.m_Transform.m_Children)
			{
				if (!child.m_GameObject.m_Destroyed)
				{
					CloneObject(child.m_GameObject, go.m_Transform, map, components);
				}
			}
			return go;
		}

		private static void CopyComponent(Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engineType = t.Assembly == s_Engine;
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsInitOnly || NotSerialized(f))
					{
						continue;
					}
					if (!engineType && !((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType)))
					{
						continue;
					}
					f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
				}
			}
			if (src is Behaviour sb)
			{
				((Behaviour)dst).m_Enabled = sb.m_Enabled;
			}
		}

		private static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t))
			{
				return true;
			}
			if (t.IsArray)
			{
				Type e = t.GetElementType();
				return t.GetArrayRank() == 1 && !e.IsArray && !IsList(e) && IsSerializable(e);
			}
			if (IsList(t))
			{
				Type e = t.GetGenericArguments()[0];
				return !e.IsArray && !IsList(e) && IsSerializable(e);
			}
			if (t.Assembly == s_Engine)
			{
				return t.IsValueType;
			}
			bool system = t.Namespace != null && t.Namespace.StartsWith("System");
			return !system && !t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType
				&& t.IsDefined(typeof(SerializableAttribute), false);
		}

#pragma warning disable SYSLIB0050
		private static bool NotSerialized(FieldInfo f) => (f.Attributes & FieldAttributes.NotSerialized) != 0;
#pragma warning restore SYSLIB0050

		private static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

		private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			switch (value)
			{
				// A null field stays null here even when its type is a serializable class, unlike
				// Unity, which fills such a field with a new instance.
				case null:
					return null;
				case Object o:
					return map.TryGetValue(o, out Object mapped) ? mapped : o;
				case UnityEventBase e:
					return e.CloneWith(d => Remap(d, map));
				case string _:
					return value;
				case Array array:
				{
					Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
					for (int i = 0; i < array.Length; i++)
					{
						copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
					}
					return copy;
				}
			}
			Type t = value.GetType();
			// A struct is copied whole, so its non-serialized fields carry over and object
			// references inside it are not remapped into the clone, unlike Unity, which copies
			// only serialized fields and remaps the references.
			if (t.IsValueType)
			{
				return value;
			}
			if (IsList(t))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value)
				{
					copy.Add(CopyValue(item, map, depth + 1));
				}
				return copy;
			}
			// Copies by the value's runtime type, so a subclass instance keeps its subclass,
			// unlike Unity, which serializes the field as its declared type.
			if (depth < 10 && t.Assembly != s_Engine && IsSerializable(t))
			{
				object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(t, true)
					: System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
				{
					foreach (FieldInfo f in bt.GetFields(Fields))
					{
						if (!f.IsInitOnly && !NotSerialized(f) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType))
						{
							f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
						}
					}
				}
				return copy;
			}
			return value;
		}

		private static Delegate Remap(Delegate d, Dictionary<Object, Object> map)
		{
			if (d.Target is Object o && map.TryGetValue(o, out Object counterpart))
			{
				return Delegate.CreateDelegate(d.GetType(), counterpart, d.Method);
			}
			return d;
		}
	}
}
