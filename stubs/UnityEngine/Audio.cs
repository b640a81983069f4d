// A plain stand-in for the Unity engine: sound is blank. Clips and sources keep what is set;
// a source "plays" for its clip's length of virtual time.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; } = 1f;
		public int samples { get { return (int)(length * frequency); } }
		public int channels { get; set; } = 1;
		public int frequency { get; set; } = 44100;
		public bool isReadyToPlay { get { return true; } }
	}

	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

	public class AudioSource : Behaviour
	{
		[NonSerialized] float m_StartedAt = -1f;
		[NonSerialized] bool m_Paused;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float panLevel { get; set; } = 1f;
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public AudioRolloffMode rolloffMode { get; set; }
		public int priority { get; set; } = 128;
		public bool ignoreListenerVolume { get; set; }

		public float time
		{
			get { return isPlaying ? Time.unscaledTime - m_StartedAt : 0f; }
			set { if (isPlaying) m_StartedAt = Time.unscaledTime - value; }
		}

		public bool isPlaying
		{
			get
			{
				if (m_StartedAt < 0f || m_Paused || clip == null) return false;
				if (loop) return true;
				float pitchAbs = Math.Max(0.01f, Math.Abs(pitch));
				return Time.unscaledTime - m_StartedAt < clip.length / pitchAbs;
			}
		}

		public void Play() { m_StartedAt = Time.unscaledTime; m_Paused = false; }
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); }
		public void PlayOneShot(AudioClip aClip) { }
		public void PlayOneShot(AudioClip aClip, float volumeScale) { }
		public void Stop() { m_StartedAt = -1f; m_Paused = false; }
		public void Pause() { m_Paused = true; }

		public static void PlayClipAtPoint(AudioClip aClip, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip aClip, Vector3 position, float volume) { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
