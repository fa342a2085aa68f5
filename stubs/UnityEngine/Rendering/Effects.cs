// Stand-in for the Unity engine: ParticleSystem and Animator (they keep their state; nothing is drawn or animated).
using System;

namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		[NonSerialized]
		private bool m_Playing;

		public void Play() => m_Playing = true;
	}

	public sealed class Animator : Behaviour
	{
		[NonSerialized]
		private string m_State;

		public void Play(string stateName) => m_State = stateName;

		public void Stop() => m_State = null;
	}
}
