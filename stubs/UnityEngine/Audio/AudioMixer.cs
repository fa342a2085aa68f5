// Stand-in for the Unity engine: AudioMixer with its exposed float parameters.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
	public class AudioMixer : ScriptableObject
	{
		private readonly Dictionary<string, float> m_Exposed = new Dictionary<string, float>();

		public bool SetFloat(string name, float value)
		{
			m_Exposed[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value) => m_Exposed.TryGetValue(name, out value);
	}
}
