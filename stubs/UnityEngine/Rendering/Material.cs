// Stand-in for the Unity engine: Material, Shader and Sprite (plain data, nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

		public static Shader Find(string name)
		{
			if (!s_Shaders.TryGetValue(name, out Shader shader) || shader == null)
			{
				shader = new Shader { name = name };
				s_Shaders[name] = shader;
			}
			return shader;
		}
	}

	public class Material : Object
	{
		/// <summary>
		/// Ignores the shader argument, which Unity's Material takes as its shader.
		/// </summary>
		public Material(Shader shader)
		{
			name = "";
		}

		public Material(Material source)
		{
			color = source.color;
			name = source.name;
		}

		public Color color { get; set; } = Color.white;
	}

	public sealed class Sprite : Object
	{
		internal Sprite()
		{
		}
	}
}
