// Stand-in for the Unity engine: AudioSource and AudioClip (no sound is made; playback state and time are kept).
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		private AudioClip()
		{
		}

		public int samples { get; private set; }

		public int frequency { get; private set; }

		public float length => frequency > 0 ? (float)samples / frequency : 0f;

		/// <summary>
		/// Ignores channels and stream and holds no sample data, unlike Unity, which allocates the
		/// clip's samples.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
		}
	}

	public sealed class AudioSource : Behaviour
	{
		private AudioClip m_Clip;
		private float m_Volume = 1f;
		private bool m_Loop;
		[NonSerialized]
		private bool m_Playing;
		[NonSerialized]
		private bool m_Paused;
		[NonSerialized]
		private float m_Time;

		public AudioClip clip
		{
			get => m_Clip;
			set => m_Clip = value;
		}

		public float volume
		{
			get => m_Volume;
			set => m_Volume = Mathf.Clamp01(value);
		}

		public bool loop
		{
			get => m_Loop;
			set => m_Loop = value;
		}

		public bool isPlaying => m_Playing;

		public void Play()
		{
			if (!isActiveAndEnabled)
			{
				Debug.LogWarning("Can not play a disabled audio source");
				return;
			}
			m_Paused = false;
			m_Time = 0f;
			m_Playing = m_Clip != null;
		}

		public void Pause()
		{
			if (m_Playing)
			{
				m_Playing = false;
				m_Paused = true;
			}
		}

		public void UnPause()
		{
			if (m_Paused && isActiveAndEnabled)
			{
				m_Paused = false;
				m_Playing = true;
			}
		}

		public void Stop()
		{
			m_Playing = false;
			m_Paused = false;
			m_Time = 0f;
		}

		/// <summary>
		/// Does nothing here, unlike Unity, which plays the clip once alongside whatever the source
		/// is playing.
		/// </summary>
		public void PlayOneShot(AudioClip clip)
		{
		}

		internal override void EngineDisabled() => Stop();

		internal static void Advance(float dt)
		{
			foreach (Component c in Engine.s_Components.ToArray())
			{
				if (c is AudioSource source && source.m_Playing && !source.m_Destroyed)
				{
					source.m_Time += dt;
					float length = source.m_Clip != null ? source.m_Clip.length : 0f;
					if (source.m_Time >= length)
					{
						if (!source.m_Loop)
						{
							source.Stop();
						}
						else if (length > 0f)
						{
							source.m_Time %= length;
						}
					}
				}
			}
		}
	}
}
