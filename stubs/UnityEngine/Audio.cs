// Stand-in for the Unity engine: audio, data only (AudioSource keeps its clip and settings and plays nothing;
// a played clip counts as playing for its length in frame time).
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; internal set; }
		public int samples { get; internal set; }
		public int channels { get; internal set; } = 1;
		public int frequency { get; internal set; } = 44100;
		public bool isReadyToPlay { get { return true; } }
		public bool LoadAudioData() { return true; }
		public bool UnloadAudioData() { return true; }
		/// <summary>
		/// Copies no samples and returns false; Unity fills the array with the clip's sample data
		/// and returns true.
		/// </summary>
		public bool GetData(float[] data, int offsetSamples) { return false; }
		public bool SetData(float[] data, int offsetSamples) { return false; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { m_Name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
		}
	}

	public sealed class AudioSource : Behaviour
	{
		private float m_PlayStart = -1f;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool ignoreListenerVolume { get; set; }
		public bool ignoreListenerPause { get; set; }
		public bool bypassEffects { get; set; }
		public int priority { get; set; } = 128;
		public float panStereo { get; set; }
		public float spatialBlend { get; set; }
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public float dopplerLevel { get; set; } = 1f;
		public AudioRolloffMode rolloffMode { get; set; }

		public float time
		{
			get { return m_PlayStart < 0f ? 0f : (Time.time - m_PlayStart) * pitch; }
			set { m_PlayStart = Time.time - value; }
		}

		public bool isPlaying
		{
			get
			{
				if (m_PlayStart < 0f || clip == null) return false;
				return loop || time < clip.length;
			}
		}

		public void Play() { m_PlayStart = Time.time; }
		public void Play(ulong delay) { m_PlayStart = Time.time; }
		public void PlayDelayed(float delay) { m_PlayStart = Time.time + delay; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public void Stop() { m_PlayStart = -1f; }
		/// <summary>
		/// Pause clears the play start as Stop does, so UnPause resumes nothing and time reads 0;
		/// Unity resumes from the paused position.
		/// </summary>
		public void Pause() { m_PlayStart = -1f; }
		public void UnPause() { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
