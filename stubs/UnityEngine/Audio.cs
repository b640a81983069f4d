// A plain stand-in for the Unity engine: sound is blank. Clips and sources keep what is set;
// a source "plays" for its clip's length of virtual time.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; } = 1f;
	}

	public class AudioSource : Behaviour
	{
		[NonSerialized] float m_StartedAt = -1f;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }

		public bool isPlaying
		{
			get
			{
				if (m_StartedAt < 0f || clip == null) return false;
				return loop || Time.unscaledTime - m_StartedAt < clip.length;
			}
		}

		public void Play() { m_StartedAt = Time.unscaledTime; }
		public void PlayOneShot(AudioClip aClip) { }
		public void Stop() { m_StartedAt = -1f; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
	}
}
