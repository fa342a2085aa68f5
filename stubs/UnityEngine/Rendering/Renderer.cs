// Stand-in for the Unity engine: Renderer, MeshRenderer and LineRenderer (nothing is drawn; bounds come from the transform).
using System;

namespace UnityEngine.Rendering
{
	/// <summary>
	/// Unity's ShadowCastingMode also has TwoSided and ShadowsOnly; this stub defines only Off and
	/// On.
	/// </summary>
	public enum ShadowCastingMode
	{
		Off = 0,
		On = 1
	}
}

namespace UnityEngine
{
	public class Renderer : Component
	{
		private Material m_Material;
		[NonSerialized]
		private bool m_OwnsMaterial;

		public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;

		public Material sharedMaterial
		{
			get => m_Material;
			set
			{
				m_Material = value;
				m_OwnsMaterial = false;
			}
		}

		public Material material
		{
			get
			{
				if (m_Material == null)
				{
					m_Material = new Material(Shader.Find("Standard"));
					m_OwnsMaterial = true;
				}
				else if (!m_OwnsMaterial)
				{
					m_Material = new Material(m_Material) { name = m_Material.name + " (Instance)" };
					m_OwnsMaterial = true;
				}
				return m_Material;
			}
			set => sharedMaterial = value;
		}

		public virtual Bounds bounds => Collider.BoxBounds(transform, Vector3.zero, Vector3.one);
	}

	public sealed class MeshRenderer : Renderer
	{
	}

	public sealed class LineRenderer : Renderer
	{
		private Vector3[] m_Positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position) => m_Positions[index] = position;

		public float startWidth { get; set; } = 1f;

		public float widthMultiplier { get; set; } = 1f;

		public Color startColor { get; set; } = Color.white;

		public Color endColor { get; set; } = Color.white;

		public bool useWorldSpace { get; set; } = true;
	}
}
