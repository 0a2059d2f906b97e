// Stand-in for the Unity engine: Animator (parameters and played states kept), Animation, clips, curves, particles
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum AvatarIKGoal { LeftFoot = 0, RightFoot = 1, LeftHand = 2, RightHand = 3 }
	public enum HumanBodyBones { Hips = 0, LeftUpperLeg, RightUpperLeg, LeftLowerLeg, RightLowerLeg, LeftFoot, RightFoot, Spine, Chest, Neck, Head, LeftShoulder, RightShoulder, LeftUpperArm, RightUpperArm, LeftLowerArm, RightLowerArm, LeftHand, RightHand, LastBone = 55 }
	public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2, BasedOnRenderers = 1 }
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

	public struct AnimatorStateInfo
	{
		internal int m_full, m_short, m_tag; internal float m_time, m_length, m_speed;
		public int fullPathHash => m_full;
		public int tagHash => m_tag;
		public float normalizedTime => m_time;
		public bool IsName(string name) { int h = Animator.StringToHash(name); return h == m_full || h == m_short; }
	}
	public struct AnimatorTransitionInfo
	{
		public int userNameHash => 0;
		public float normalizedTime => 0f;
	}
	public struct AnimatorClipInfo
	{
		public AnimationClip clip { get; internal set; }
	}

	public class AnimationEvent
	{
		public string functionName { get; set; } = "";
	}
	public sealed class AnimationClip : Motion
	{
		public float length { get; set; } = 1f;
		public AnimationEvent[] events { get; set; } = new AnimationEvent[0];
	}
	public class Motion : Object { }

	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
		public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash) { }
	}

	public class Animator : Behaviour
	{
		static readonly Dictionary<int, string> s_names = new Dictionary<int, string>();
		// a stable 32-bit hash (FNV-1a) standing in for the engine's
		public static int StringToHash(string name)
		{
			if (name == null) return 0;
			uint h = 2166136261;
			foreach (char c in name) { h ^= c; h *= 16777619; }
			int r = (int)h;
			lock (s_names) s_names[r] = name;
			return r;
		}
		class Layer { public int hash, prevHash, frame = -1; public float start, offset, prevStart, prevOffset; public float weight; }
		readonly Dictionary<int, object> m_params = new Dictionary<int, object>();
		readonly Dictionary<int, Layer> m_layers = new Dictionary<int, Layer>();
		readonly Dictionary<AvatarIKGoal, float> m_ikW = new Dictionary<AvatarIKGoal, float>();
		readonly Dictionary<AvatarIKGoal, Vector3> m_ikP = new Dictionary<AvatarIKGoal, Vector3>();
		readonly Dictionary<AvatarIKGoal, Quaternion> m_ikR = new Dictionary<AvatarIKGoal, Quaternion>();
		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		public AnimatorCullingMode cullingMode { get; set; }
		public bool isInitialized => true;
		public int layerCount => Math.Max(1, m_layers.Count == 0 ? 1 : m_layers.Keys.Max() + 1);
		/// <summary>
		/// Root motion is never computed here: this stays zero and deltaRotation stays identity,
		/// whereas Unity reports the frame's movement from the animation.
		/// </summary>
		public Vector3 deltaPosition => Vector3.zero;
		public Quaternion deltaRotation => Quaternion.identity;
		static string NameOf(int h) { lock (s_names) return s_names.TryGetValue(h, out var n) ? n : h.ToString(); }

		T Get<T>(int id, T def) => m_params.TryGetValue(id, out var v) && v is T t ? t : def;
		public void SetBool(string name, bool v) => m_params[StringToHash(name)] = v;
		public void SetBool(int id, bool v) => m_params[id] = v;
		public bool GetBool(string name) => Get(StringToHash(name), false);
		public bool GetBool(int id) => Get(id, false);
		public void SetFloat(int id, float v) => m_params[id] = v;
		public float GetFloat(string name) => Get(StringToHash(name), 0f);
		public float GetFloat(int id) => Get(id, 0f);
		public void SetInteger(string name, int v) => m_params[StringToHash(name)] = v;
		public void SetInteger(int id, int v) => m_params[id] = v;
		public int GetInteger(int id) => Get(id, 0);
		public void SetTrigger(string name) => m_params[StringToHash(name)] = true;
		public void SetTrigger(int id) => m_params[id] = true;
		public void ResetTrigger(int id) => m_params[id] = false;

		Layer L(int layer) { if (!m_layers.TryGetValue(layer, out var l)) m_layers[layer] = l = new Layer { weight = layer == 0 ? 1f : 0f }; return l; }
		public void Play(string stateName) => Play(StringToHash(stateName), -1, float.NegativeInfinity);
		public void Play(string stateName, int layer) => Play(StringToHash(stateName), layer, float.NegativeInfinity);
		public void Play(string stateName, int layer, float normalizedTime) => Play(StringToHash(stateName), layer, normalizedTime);
		public void Play(int stateNameHash) => Play(stateNameHash, -1, float.NegativeInfinity);
		public void Play(int stateNameHash, int layer) => Play(stateNameHash, layer, float.NegativeInfinity);
		public void Play(int stateNameHash, int layer, float normalizedTime)
		{
			var l = L(layer < 0 ? 0 : layer);
			// as in the engine, the new state shows from the next animator update: this frame still reports the one before
			if (l.frame != Time.frameCount) { l.prevHash = l.hash; l.prevStart = l.start; l.prevOffset = l.offset; l.frame = Time.frameCount; }
			l.hash = stateNameHash; l.start = Time.time; l.offset = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
		}
		/// <summary>
		/// The transition time is ignored here, so the state switches at once with no blend, unlike
		/// Unity, which crossfades over that time.
		/// </summary>
		public void CrossFade(int hash, float t) => Play(hash);
		public void CrossFade(int hash, float t, int layer, float normalizedTime) => Play(hash, layer, normalizedTime);
		public void CrossFadeInFixedTime(int hash, float t) => Play(hash);

		// a played state takes one second; normalizedTime grows with Time.time * speed
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			var l = L(layerIndex);
			bool prev = l.frame == Time.frameCount;
			int hash = prev ? l.prevHash : l.hash;
			string n = NameOf(hash); int dot = n.LastIndexOf('.');
			int shortH = dot >= 0 ? StringToHash(n.Substring(dot + 1)) : hash;
			int fullH = dot >= 0 ? hash : StringToHash(GetLayerName(layerIndex) + "." + n);
			float time = prev ? l.prevOffset + (Time.time - l.prevStart) * speed : l.offset + (Time.time - l.start) * speed;
			return new AnimatorStateInfo { m_full = hash == 0 ? 0 : fullH, m_short = hash == 0 ? 0 : shortH, m_time = time, m_length = 1f, m_speed = speed };
		}
		/// <summary>
		/// This always gives an empty state in this stub, even right after a crossfade; Unity
		/// reports the target state while a transition runs.
		/// </summary>
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => default;
		public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex) => default;
		/// <summary>
		/// This stub always gives an empty array; Unity lists the clips playing in the current
		/// state.
		/// </summary>
		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) => new AnimatorClipInfo[0];
		public bool IsInTransition(int layerIndex) => false;
		public string GetLayerName(int layerIndex) => layerIndex == 0 ? "Base Layer" : "Layer" + layerIndex;
		public float GetLayerWeight(int layerIndex) => L(layerIndex).weight;
		public void SetLayerWeight(int layerIndex, float weight) => L(layerIndex).weight = weight;
		public void SetIKPositionWeight(AvatarIKGoal goal, float value) => m_ikW[goal] = value;
		/// <summary>
		/// The weight is dropped in this stub, and the IK values kept above never move any bone,
		/// unlike Unity's IK pass.
		/// </summary>
		public void SetIKRotationWeight(AvatarIKGoal goal, float value) { }
		public void SetIKPosition(AvatarIKGoal goal, Vector3 p) => m_ikP[goal] = p;
		public void SetIKRotation(AvatarIKGoal goal, Quaternion r) => m_ikR[goal] = r;
		public void SetLookAtPosition(Vector3 p) { }
		public void SetLookAtWeight(float weight, float bodyWeight, float headWeight, float eyesWeight, float clampWeight) { }
		// a humanoid's bone: the object under the model named after it
		public Transform GetBoneTransform(HumanBodyBones id) => System.Linq.Enumerable.FirstOrDefault(GetComponentsInChildren<Transform>(true), t => t.name == id.ToString());
		/// <summary>
		/// Nothing advances here; state time comes only from Time.time, unlike Unity, where this
		/// call steps the animator by deltaTime.
		/// </summary>
		public void Update(float deltaTime) { }
	}

	public sealed class AnimationState
	{
		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		public bool enabled { get; set; }
		public WrapMode wrapMode { get; set; }
		public float speed { get; set; } = 1f;
		public float length => clip != null ? clip.length : 1f;
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
		string m_playing; float m_start = -1f;
		public AnimationClip clip { get; set; }
		public WrapMode wrapMode { get; set; }
		/// <summary>
		/// Any name gets a new, empty state here, so this is never null for a string; Unity returns
		/// null for a name the component does not hold.
		/// </summary>
		public AnimationState this[string name] { get { if (name == null) return null; if (!m_states.TryGetValue(name, out var s)) m_states[name] = s = new AnimationState { name = name }; return s; } }
		public bool isPlaying => m_playing != null && (Len(m_playing) <= 0f || this[m_playing].wrapMode == WrapMode.Loop || wrapMode == WrapMode.Loop || (Time.time - m_start) * this[m_playing].speed < Len(m_playing));
		float Len(string n) => m_states.TryGetValue(n, out var s) ? s.length : 1f;
		public bool Play() => Play(clip != null ? clip.name : m_states.Keys.FirstOrDefault() ?? "");
		/// <summary>
		/// This always returns true and enables a state even for an unknown name, unlike Unity,
		/// which returns false when the animation cannot be played.
		/// </summary>
		public bool Play(string animation) { m_playing = animation; m_start = Time.time; this[animation].enabled = true; return true; }
		public void Stop() { m_playing = null; }
		public void Stop(string name) { if (m_playing == name) m_playing = null; }
		public IEnumerator GetEnumerator() => m_states.Values.ToList().GetEnumerator();
	}

	[Serializable]
	public struct Keyframe
	{
		public float time { get; set; }
		public float value { get; set; }
		public float inTangent { get; set; }
		public float outTangent { get; set; }
	}
	[Serializable]
	public class AnimationCurve
	{
		[SerializeField] Keyframe[] m_keys;
		public AnimationCurve() { m_keys = new Keyframe[0]; }
		public Keyframe[] keys { get => (Keyframe[])m_keys.Clone(); set => m_keys = (value ?? new Keyframe[0]).OrderBy(k => k.time).ToArray(); }
		public int length => m_keys.Length;
		// Hermite interpolation between keys, clamped outside
		public float Evaluate(float t)
		{
			if (m_keys.Length == 0) return 0f;
			if (t <= m_keys[0].time) return m_keys[0].value;
			var last = m_keys[m_keys.Length - 1]; if (t >= last.time) return last.value;
			for (int i = 1; i < m_keys.Length; i++)
			{
				var a = m_keys[i - 1]; var b = m_keys[i];
				if (t > b.time) continue;
				float dt = b.time - a.time; if (dt <= 0f) return b.value;
				float s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
				if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
				return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
			}
			return last.value;
		}
	}

	// plays for its duration (forever when looping); no particles are simulated
	public sealed class ParticleSystem : Component
	{
		public struct Particle
		{
		}
		internal sealed class Data
		{
			public float duration = 5f, startDelay, startLifetime = 5f, startSize = 1f;
			public bool loop = true;
			public Color startColor = Color.white;
		}
		internal readonly Data m_d = new Data();
		float m_start = -1f; bool m_paused;
		[Obsolete] public float duration => m_d.duration;
		[Obsolete] public bool loop { get => m_d.loop; set => m_d.loop = value; }
		[Obsolete] public Color startColor { get => m_d.startColor; set => m_d.startColor = value; }
		[Obsolete] public float startSize { get => m_d.startSize; set => m_d.startSize = value; }
		public bool isPlaying => m_start >= 0f && !m_paused && (m_d.loop || Time.time - m_start < m_d.duration + m_d.startDelay + m_d.startLifetime);
		IEnumerable<ParticleSystem> All(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
		public void Play() => Play(true);
		public void Play(bool withChildren) { foreach (var p in All(withChildren)) { p.m_start = Time.time; p.m_paused = false; } }
		public bool IsAlive() => IsAlive(true);
		public bool IsAlive(bool withChildren) { foreach (var p in All(withChildren)) if (p.isPlaying) return true; return false; }
		public int GetParticles(Particle[] particles) => 0;
		public ParticleSystem() { m_start = Time.time; }
	}
}
