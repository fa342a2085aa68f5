// Stand-in for the Unity engine: GameObject (activation, tags, components, Find, primitives).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only Sphere and Cube exist here, with Unity's values; Unity also has Capsule, Cylinder,
	/// Plane and Quad.
	/// </summary>
	public enum PrimitiveType
	{
		Sphere = 0,
		Cube = 3
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal SceneData m_Scene;
		internal bool m_ActiveSelf = true;
		private string m_Tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, false)
		{
		}

		public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0)
		{
			foreach (Type t in components)
			{
				if (t != typeof(RectTransform) && t != typeof(Transform))
				{
					AddComponent(t);
				}
			}
		}

		internal GameObject(string name, bool rectTransform)
		{
			this.name = name;
			Engine.RegisterGameObject(this);
			m_Transform = (Transform)Engine.CreateComponent(this, rectTransform ? typeof(RectTransform) : typeof(Transform), true);
		}

		public Transform transform => m_Transform;

		public int layer { get; set; }

		public string tag
		{
			get => m_Tag;
			// Any string is accepted and null becomes Untagged; Unity throws when the tag is not
			// defined in its tag manager.
			set => m_Tag = value ?? "Untagged";
		}

		public bool activeSelf => m_ActiveSelf;

		public bool activeInHierarchy
		{
			get
			{
				if (m_Destroyed || !m_ActiveSelf)
				{
					return false;
				}
				Transform parent = m_Transform.m_Parent;
				return parent == null || parent.m_GameObject.activeInHierarchy;
			}
		}

		public bool CompareTag(string tag) => m_Tag == tag;

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
			{
				return;
			}
			bool before = activeInHierarchy;
			m_ActiveSelf = value;
			bool after = activeInHierarchy;
			if (before != after)
			{
				Engine.HierarchyActiveChanged(this, after);
			}
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type componentType)
		{
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform))
				{
					RectTransform rt = (RectTransform)Engine.CreateComponent(this, typeof(RectTransform), false);
					m_Transform.ReplaceWith(rt);
					return rt;
				}
				return m_Transform;
			}
			return Engine.CreateComponent(this, componentType, true);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
			{
				if (c is T t)
				{
					return t;
				}
			}
			return default;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components)
			{
				if (c.GetType().Name == type || c.GetType().FullName == type)
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> result = new List<T>();
			CollectInChildren(this, includeInactive, result);
			return result.ToArray();
		}

		private static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> result)
		{
			if (!includeInactive && !go.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in go.m_Components)
			{
				if (c is T t)
				{
					result.Add(t);
				}
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
			{
				CollectInChildren(child.m_GameObject, includeInactive, result);
			}
		}

		public T GetComponentInParent<T>(bool includeInactive = false)
		{
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
			{
				if (!includeInactive && !t.m_GameObject.activeInHierarchy)
				{
					continue;
				}
				T found = t.m_GameObject.GetComponent<T>();
				if (found != null)
				{
					return found;
				}
			}
			return default;
		}

		public static GameObject Find(string name) => Engine.FindGameObject(name);

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			MeshRenderer renderer = go.AddComponent<MeshRenderer>();
			// No MeshFilter or mesh is added here, unlike Unity, whose primitives also carry a
			// MeshFilter holding the shape's mesh.
			renderer.sharedMaterial = new Material(Shader.Find("Standard"));
			if (type == PrimitiveType.Sphere)
			{
				go.AddComponent<SphereCollider>();
			}
			else
			{
				go.AddComponent<BoxCollider>();
			}
			return go;
		}
	}
}
