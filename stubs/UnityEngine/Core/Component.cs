// Stand-in for the Unity engine: Component and Behaviour (enabled, with OnEnable/OnDisable).
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;
		internal bool m_Awoken;
		internal bool m_EnabledState;

		public GameObject gameObject => m_GameObject;

		public Transform transform => m_GameObject.transform;

		public string tag
		{
			get => m_GameObject.tag;
			set => m_GameObject.tag = value;
		}

		internal override string GetName() => m_GameObject != null ? m_GameObject.name : "";

		internal override void SetName(string value) => m_GameObject.name = value;

		internal virtual bool IsEnabledFlag => true;

		internal virtual void EngineEnabled()
		{
		}

		internal virtual void EngineDisabled()
		{
		}

		public bool CompareTag(string tag) => m_GameObject.CompareTag(tag);

		public T GetComponent<T>() => m_GameObject.GetComponent<T>();

		public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);

		public T GetComponentInParent<T>(bool includeInactive = false) => m_GameObject.GetComponentInParent<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get => m_Enabled;
			set
			{
				if (m_Enabled == value)
				{
					return;
				}
				m_Enabled = value;
				Engine.UpdateState(this);
			}
		}

		public bool isActiveAndEnabled => m_EnabledState && !m_Destroyed;

		internal override bool IsEnabledFlag => m_Enabled;
	}
}
