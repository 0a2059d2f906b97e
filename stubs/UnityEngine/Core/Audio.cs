// Stand-in for the Unity engine: audio (values kept, nothing heard)
using System;

namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }
	public enum AudioDataLoadState { Unloaded = 0, Loading = 1, Loaded = 2, Failed = 3 }
	public enum AudioType { UNKNOWN = 0, ACC = 1, AIFF = 2, IT = 10, MOD = 12, MPEG = 13, OGGVORBIS = 14, S3M = 17, WAV = 20, XM = 21, XMA = 22, VAG = 23, AUDIOQUEUE = 24 }

	public sealed class AudioClip : Object
	{
		public float length { get; private set; }
		public int samples { get; private set; }
		public int channels { get; private set; } = 1;
		public int frequency { get; private set; } = 44100;
		public AudioDataLoadState loadState => AudioDataLoadState.Loaded;
		public bool preloadAudioData => true;
		public bool LoadAudioData() => true;
		public bool UnloadAudioData() => true;
		public bool GetData(float[] data, int offsetSamples) => true;
		public bool SetData(float[] data, int offsetSamples) => true;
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
		public float time { get => isPlaying ? (Time.time - m_startTime) : 0f; set { } }
		public int timeSamples { get; set; }
		// a clip "plays" for its length (forever when looping)
		public bool isPlaying => m_startTime >= 0f && clip != null && (loop || Time.time - m_startTime < clip.length);
		public void Play() { m_startTime = Time.time; }
		public void Play(ulong delay) => Play();
		public void PlayDelayed(float delay) => Play();
		public void PlayScheduled(double time) => Play();
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
		public void Stop() { m_startTime = -1f; }
		public void Pause() { }
		public void UnPause() { }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { }
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public enum AudioSpeakerMode { Raw = 0, Mono = 1, Stereo = 2, Quad = 3, Surround = 4, Mode5point1 = 5, Mode7point1 = 6, Prologic = 7 }
	public static class AudioSettings
	{
		public static int outputSampleRate { get; set; } = 44100;
		public static AudioSpeakerMode speakerMode { get; set; } = AudioSpeakerMode.Stereo;
		public static double dspTime => Time.unscaledTime;
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly System.Collections.Generic.Dictionary<string, float> m_params = new System.Collections.Generic.Dictionary<string, float>();
		public bool SetFloat(string name, float value) { m_params[name] = value; return true; }
		public bool GetFloat(string name, out float value) => m_params.TryGetValue(name, out value);
		public bool ClearFloat(string name) => m_params.Remove(name);
		public AudioMixerGroup[] FindMatchingGroups(string subPath) => new AudioMixerGroup[0];
	}
	public class AudioMixerGroup : Object { public AudioMixer audioMixer { get; set; } }
}
