// Stand-in for the Unity engine: audio (values kept, nothing heard)

namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

	public sealed class AudioClip : Object
	{
		public float length { get; private set; }
		public int samples { get; private set; }
		public int channels { get; private set; } = 1;
		public int frequency { get; private set; } = 44100;
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
			=> new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
	}

	public enum AudioVelocityUpdateMode { Auto = 0, Fixed = 1, Dynamic = 2 }
	public sealed class AudioSource : Behaviour
	{
		public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
		public AudioVelocityUpdateMode velocityUpdateMode { get; set; }
		float m_startTime = -1f;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float spatialBlend { get; set; }
		public float panStereo { get; set; }
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public float dopplerLevel { get; set; } = 1f;
		public float spread { get; set; }
		public int priority { get; set; } = 128;
		public float reverbZoneMix { get; set; } = 1f;
		public bool bypassEffects { get; set; }
		public bool bypassListenerEffects { get; set; }
		public bool bypassReverbZones { get; set; }
		public bool ignoreListenerVolume { get; set; }
		public bool ignoreListenerPause { get; set; }
		public AudioRolloffMode rolloffMode { get; set; }
		/// <summary>
		/// Setting the time is ignored here, unlike Unity, where it seeks within the clip. Reading
		/// it gives the seconds since Play and takes no account of pitch.
		/// </summary>
		public float time { get => isPlaying ? (Time.time - m_startTime) : 0f; set { } }
		// a clip "plays" for its length (forever when looping)
		public bool isPlaying => m_startTime >= 0f && clip != null && (loop || Time.time - m_startTime < clip.length);
		public void Play() { m_startTime = Time.time; }
		public void Stop() { m_startTime = -1f; }
	}

	public sealed class AudioListener : Behaviour
	{
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object { }
}
