// Stand-in for the Unity engine: Animator (parameters and played states kept), Animation, clips, curves, particles
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum AvatarIKGoal { LeftFoot = 0, RightFoot = 1, LeftHand = 2, RightHand = 3 }
	public enum AvatarIKHint { LeftKnee = 0, RightKnee = 1, LeftElbow = 2, RightElbow = 3 }
	public enum HumanBodyBones { Hips = 0, LeftUpperLeg, RightUpperLeg, LeftLowerLeg, RightLowerLeg, LeftFoot, RightFoot, Spine, Chest, Neck, Head, LeftShoulder, RightShoulder, LeftUpperArm, RightUpperArm, LeftLowerArm, RightLowerArm, LeftHand, RightHand, LastBone = 55 }
	public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2, BasedOnRenderers = 1 }
	public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }
	public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

	public struct AnimatorStateInfo
	{
		internal int m_full, m_short, m_tag; internal float m_time, m_length, m_speed; internal bool m_loop;
		public int fullPathHash => m_full;
		public int shortNameHash => m_short;
		[Obsolete] public int nameHash => m_full;
		public int tagHash => m_tag;
		public float normalizedTime => m_time;
		public float length => m_length;
		public float speed => m_speed;
		public float speedMultiplier => 1f;
		public bool loop => m_loop;
		public bool IsName(string name) { int h = Animator.StringToHash(name); return h == m_full || h == m_short; }
		public bool IsTag(string tag) => Animator.StringToHash(tag) == m_tag;
	}
	public struct AnimatorTransitionInfo
	{
		public int fullPathHash => 0;
		public int nameHash => 0;
		public int userNameHash => 0;
		public float normalizedTime => 0f;
		public bool anyState => false;
		public bool IsName(string name) => false;
		public bool IsUserName(string name) => false;
	}
	public struct AnimatorClipInfo
	{
		public AnimationClip clip { get; internal set; }
		public float weight { get; internal set; }
	}
	public class AnimatorControllerParameter
	{
		public string name { get; set; }
		public int nameHash => Animator.StringToHash(name);
		public AnimatorControllerParameterType type { get; set; }
		public float defaultFloat { get; set; }
		public int defaultInt { get; set; }
		public bool defaultBool { get; set; }
	}

	public class AnimationEvent
	{
		public string functionName { get; set; } = "";
		public string stringParameter { get; set; } = "";
		public float floatParameter { get; set; }
		public int intParameter { get; set; }
		public Object objectReferenceParameter { get; set; }
		public float time { get; set; }
	}
	public sealed class AnimationClip : Motion
	{
		public float length { get; set; } = 1f;
		public float frameRate { get; set; } = 60f;
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; }
		public bool isLooping => wrapMode == WrapMode.Loop;
		public AnimationEvent[] events { get; set; } = new AnimationEvent[0];
		public Bounds localBounds { get; set; }
		public void AddEvent(AnimationEvent e) => events = events.Concat(new[] { e }).ToArray();
		public void SampleAnimation(GameObject go, float time) { }
	}
	public class Motion : Object { }
	public class RuntimeAnimatorController : Object { public AnimationClip[] animationClips { get; set; } = new AnimationClip[0]; }
	public class AnimatorOverrideController : RuntimeAnimatorController
	{
		readonly Dictionary<string, AnimationClip> m_over = new Dictionary<string, AnimationClip>();
		public AnimatorOverrideController() { }
		public AnimatorOverrideController(RuntimeAnimatorController controller) { runtimeAnimatorController = controller; }
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public AnimationClip this[string name] { get => m_over.TryGetValue(name, out var c) ? c : null; set => m_over[name] = value; }
		public AnimationClip this[AnimationClip clip] { get => clip == null ? null : this[clip.name]; set { if (clip != null) this[clip.name] = value; } }
		public int overridesCount => m_over.Count;
	}
	public class Avatar : Object { public bool isValid => true; public bool isHuman => true; }

	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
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
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public Avatar avatar { get; set; }
		public bool applyRootMotion { get; set; }
		public AnimatorCullingMode cullingMode { get; set; }
		public AnimatorUpdateMode updateMode { get; set; }
		public bool isInitialized => true;
		public bool isHuman => avatar != null;
		public bool hasRootMotion => false;
		public bool fireEvents { get; set; } = true;
		public bool logWarnings { get; set; } = true;
		public bool keepAnimatorControllerStateOnDisable { get; set; }
		public int layerCount => Math.Max(1, m_layers.Count == 0 ? 1 : m_layers.Keys.Max() + 1);
		public Vector3 deltaPosition => Vector3.zero;
		public Quaternion deltaRotation => Quaternion.identity;
		public Vector3 velocity => Vector3.zero;
		public Vector3 rootPosition { get => transform.position; set => transform.position = value; }
		public Quaternion rootRotation { get => transform.rotation; set => transform.rotation = value; }
		public Vector3 bodyPosition { get; set; }
		public Quaternion bodyRotation { get; set; } = Quaternion.identity;
		public float playbackTime { get; set; }
		public AnimatorControllerParameter[] parameters => m_params.Select(p => new AnimatorControllerParameter { name = NameOf(p.Key), type = p.Value is float ? AnimatorControllerParameterType.Float : p.Value is int ? AnimatorControllerParameterType.Int : AnimatorControllerParameterType.Bool }).ToArray();
		public int parameterCount => m_params.Count;
		static string NameOf(int h) { lock (s_names) return s_names.TryGetValue(h, out var n) ? n : h.ToString(); }

		T Get<T>(int id, T def) => m_params.TryGetValue(id, out var v) && v is T t ? t : def;
		public void SetBool(string name, bool v) => m_params[StringToHash(name)] = v;
		public void SetBool(int id, bool v) => m_params[id] = v;
		public bool GetBool(string name) => Get(StringToHash(name), false);
		public bool GetBool(int id) => Get(id, false);
		public void SetFloat(string name, float v) => m_params[StringToHash(name)] = v;
		public void SetFloat(int id, float v) => m_params[id] = v;
		public void SetFloat(string name, float v, float dampTime, float deltaTime) => SetFloat(name, v);
		public void SetFloat(int id, float v, float dampTime, float deltaTime) => SetFloat(id, v);
		public float GetFloat(string name) => Get(StringToHash(name), 0f);
		public float GetFloat(int id) => Get(id, 0f);
		public void SetInteger(string name, int v) => m_params[StringToHash(name)] = v;
		public void SetInteger(int id, int v) => m_params[id] = v;
		public int GetInteger(string name) => Get(StringToHash(name), 0);
		public int GetInteger(int id) => Get(id, 0);
		public void SetTrigger(string name) => m_params[StringToHash(name)] = true;
		public void SetTrigger(int id) => m_params[id] = true;
		public void ResetTrigger(string name) => m_params[StringToHash(name)] = false;
		public void ResetTrigger(int id) => m_params[id] = false;
		public bool IsParameterControlledByCurve(string name) => false;
		public bool IsParameterControlledByCurve(int id) => false;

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
		public void PlayInFixedTime(string stateName, int layer = -1, float fixedTime = float.NegativeInfinity) => Play(stateName, layer, fixedTime);
		public void PlayInFixedTime(int stateNameHash, int layer = -1, float fixedTime = float.NegativeInfinity) => Play(stateNameHash, layer, fixedTime);
		public void CrossFade(string stateName, float t) => Play(stateName);
		public void CrossFade(string stateName, float t, int layer) => Play(stateName, layer);
		public void CrossFade(string stateName, float t, int layer, float normalizedTime) => Play(stateName, layer, normalizedTime);
		public void CrossFade(int hash, float t) => Play(hash);
		public void CrossFade(int hash, float t, int layer) => Play(hash, layer);
		public void CrossFade(int hash, float t, int layer, float normalizedTime) => Play(hash, layer, normalizedTime);
		public void CrossFadeInFixedTime(string stateName, float t) => Play(stateName);
		public void CrossFadeInFixedTime(string stateName, float t, int layer) => Play(stateName, layer);
		public void CrossFadeInFixedTime(string stateName, float t, int layer, float fixedTime) => Play(stateName, layer);
		public void CrossFadeInFixedTime(int hash, float t) => Play(hash);
		public void CrossFadeInFixedTime(int hash, float t, int layer) => Play(hash, layer);
		public void CrossFadeInFixedTime(int hash, float t, int layer, float fixedTime) => Play(hash, layer);
		public bool HasState(int layerIndex, int stateID) => true;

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
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => default;
		public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex) => default;
		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) => new AnimatorClipInfo[0];
		public AnimatorClipInfo[] GetNextAnimatorClipInfo(int layerIndex) => new AnimatorClipInfo[0];
		public int GetCurrentAnimatorClipInfoCount(int layerIndex) => 0;
		public bool IsInTransition(int layerIndex) => false;
		public string GetLayerName(int layerIndex) => layerIndex == 0 ? "Base Layer" : "Layer" + layerIndex;
		public int GetLayerIndex(string layerName) => layerName == "Base Layer" ? 0 : (layerName != null && layerName.StartsWith("Layer") && int.TryParse(layerName.Substring(5), out int i) ? i : -1);
		public float GetLayerWeight(int layerIndex) => L(layerIndex).weight;
		public void SetLayerWeight(int layerIndex, float weight) => L(layerIndex).weight = weight;
		public void SetIKPositionWeight(AvatarIKGoal goal, float value) => m_ikW[goal] = value;
		public float GetIKPositionWeight(AvatarIKGoal goal) => m_ikW.TryGetValue(goal, out var v) ? v : 0f;
		public void SetIKRotationWeight(AvatarIKGoal goal, float value) { }
		public void SetIKPosition(AvatarIKGoal goal, Vector3 p) => m_ikP[goal] = p;
		public Vector3 GetIKPosition(AvatarIKGoal goal) => m_ikP.TryGetValue(goal, out var v) ? v : Vector3.zero;
		public void SetIKRotation(AvatarIKGoal goal, Quaternion r) => m_ikR[goal] = r;
		public Quaternion GetIKRotation(AvatarIKGoal goal) => m_ikR.TryGetValue(goal, out var v) ? v : Quaternion.identity;
		public void SetIKHintPosition(AvatarIKHint hint, Vector3 p) { }
		public void SetIKHintPositionWeight(AvatarIKHint hint, float value) { }
		public void SetLookAtPosition(Vector3 p) { }
		public void SetLookAtWeight(float weight) { }
		public void SetLookAtWeight(float weight, float bodyWeight) { }
		public void SetLookAtWeight(float weight, float bodyWeight, float headWeight) { }
		public void SetLookAtWeight(float weight, float bodyWeight, float headWeight, float eyesWeight) { }
		public void SetLookAtWeight(float weight, float bodyWeight, float headWeight, float eyesWeight, float clampWeight) { }
		// a humanoid's bone: the object under the model named after it
		public Transform GetBoneTransform(HumanBodyBones id) => System.Linq.Enumerable.FirstOrDefault(GetComponentsInChildren<Transform>(true), t => t.name == id.ToString());
		public void Rebind() { m_layers.Clear(); }
		public void Update(float deltaTime) { }
		public void StartPlayback() { }
		public void StopPlayback() { }
		public void StartRecording(int frameCount) { }
		public void StopRecording() { }
		public void ApplyBuiltinRootMotion() { }
		public T GetBehaviour<T>() where T : StateMachineBehaviour => null;
		public T[] GetBehaviours<T>() where T : StateMachineBehaviour => new T[0];
	}

	public sealed class AnimationState
	{
		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		public bool enabled { get; set; }
		public float weight { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		public float time { get; set; }
		public float normalizedTime { get => length > 0 ? time / length : 0f; set => time = value * length; }
		public float speed { get; set; } = 1f;
		public float normalizedSpeed { get; set; } = 1f;
		public float length => clip != null ? clip.length : 1f;
		public int layer { get; set; }
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
		string m_playing; float m_start = -1f;
		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		public bool animatePhysics { get; set; }
		public AnimationCullingType cullingType { get; set; }
		public AnimationState this[string name] { get { if (name == null) return null; if (!m_states.TryGetValue(name, out var s)) m_states[name] = s = new AnimationState { name = name }; return s; } }
		public bool isPlaying => m_playing != null && (Len(m_playing) <= 0f || this[m_playing].wrapMode == WrapMode.Loop || wrapMode == WrapMode.Loop || (Time.time - m_start) * this[m_playing].speed < Len(m_playing));
		float Len(string n) => m_states.TryGetValue(n, out var s) ? s.length : 1f;
		public bool IsPlaying(string name) => isPlaying && m_playing == name;
		public bool Play() => Play(clip != null ? clip.name : m_states.Keys.FirstOrDefault() ?? "");
		public bool Play(PlayMode mode) => Play();
		public bool Play(string animation) { m_playing = animation; m_start = Time.time; this[animation].enabled = true; return true; }
		public bool Play(string animation, PlayMode mode) => Play(animation);
		public void CrossFade(string animation) => Play(animation);
		public void CrossFade(string animation, float fadeLength) => Play(animation);
		public void CrossFade(string animation, float fadeLength, PlayMode mode) => Play(animation);
		public AnimationState PlayQueued(string animation) { Play(animation); return this[animation]; }
		public AnimationState PlayQueued(string animation, QueueMode queue) => PlayQueued(animation);
		public void Stop() { m_playing = null; }
		public void Stop(string name) { if (m_playing == name) m_playing = null; }
		public void Rewind() { m_start = Time.time; }
		public void Rewind(string name) { if (m_playing == name) m_start = Time.time; }
		public void Sample() { }
		public void AddClip(AnimationClip c, string newName) { this[newName].clip = c; }
		public void RemoveClip(string name) => m_states.Remove(name);
		public void RemoveClip(AnimationClip c) { foreach (var k in m_states.Where(p => p.Value.clip == c).Select(p => p.Key).ToArray()) m_states.Remove(k); }
		public int GetClipCount() => m_states.Count;
		public AnimationClip GetClip(string name) => m_states.TryGetValue(name, out var s) ? s.clip : null;
		public IEnumerator GetEnumerator() => m_states.Values.ToList().GetEnumerator();
	}
	public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1 }

	[Serializable]
	public struct Keyframe
	{
		public float time { get; set; }
		public float value { get; set; }
		public float inTangent { get; set; }
		public float outTangent { get; set; }
		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0; outTangent = 0; }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}
	[Serializable]
	public class AnimationCurve
	{
		[SerializeField] Keyframe[] m_keys;
		public AnimationCurve() { m_keys = new Keyframe[0]; }
		public AnimationCurve(params Keyframe[] keys) { m_keys = (keys ?? new Keyframe[0]).OrderBy(k => k.time).ToArray(); }
		public Keyframe[] keys { get => (Keyframe[])m_keys.Clone(); set => m_keys = (value ?? new Keyframe[0]).OrderBy(k => k.time).ToArray(); }
		public Keyframe this[int i] => m_keys[i];
		public int length => m_keys.Length;
		public WrapMode preWrapMode { get; set; }
		public WrapMode postWrapMode { get; set; }
		public int AddKey(float time, float value) => AddKey(new Keyframe(time, value));
		public int AddKey(Keyframe key) { m_keys = m_keys.Concat(new[] { key }).OrderBy(k => k.time).ToArray(); return Array.IndexOf(m_keys, key); }
		public void RemoveKey(int index) { var l = m_keys.ToList(); l.RemoveAt(index); m_keys = l.ToArray(); }
		public int MoveKey(int index, Keyframe key) { RemoveKey(index); return AddKey(key); }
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
		public void SmoothTangents(int index, float weight) { }
		public static AnimationCurve Linear(float ts, float vs, float te, float ve) { float k = te == ts ? 0 : (ve - vs) / (te - ts); return new AnimationCurve(new Keyframe(ts, vs, 0, k), new Keyframe(te, ve, k, 0)); }
		public static AnimationCurve EaseInOut(float ts, float vs, float te, float ve) => new AnimationCurve(new Keyframe(ts, vs), new Keyframe(te, ve));
		public static AnimationCurve Constant(float ts, float te, float v) => new AnimationCurve(new Keyframe(ts, v), new Keyframe(te, v));
	}

	public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }
	public enum ParticleSystemSimulationSpace { Local = 0, World = 1, Custom = 2 }
	public enum ParticleSystemScalingMode { Hierarchy = 0, Local = 1, Shape = 2 }
	public enum ParticleSystemCurveMode { Constant = 0, Curve = 1, TwoCurves = 2, TwoConstants = 3 }
	public enum ParticleSystemGradientMode { Color = 0, Gradient = 1, TwoColors = 2, TwoGradients = 3, RandomColor = 4 }

	public sealed class ParticleSystemRenderer : Renderer { public Mesh mesh { get; set; } }

	// plays for its duration (forever when looping); no particles are simulated
	public sealed class ParticleSystem : Component
	{
		[Serializable]
		public struct MinMaxCurve
		{
			public ParticleSystemCurveMode mode { get; set; }
			public float constant { get; set; }
			public float constantMin { get; set; }
			public float constantMax { get; set; }
			public float curveMultiplier { get; set; }
			public MinMaxCurve(float constant) : this() { this.constant = constant; constantMin = constantMax = constant; }
			public MinMaxCurve(float min, float max) : this() { mode = ParticleSystemCurveMode.TwoConstants; constantMin = min; constantMax = max; constant = max; }
			public float Evaluate(float time) => constant;
			public static implicit operator MinMaxCurve(float c) => new MinMaxCurve(c);
		}
		[Serializable]
		public struct MinMaxGradient
		{
			public ParticleSystemGradientMode mode { get; set; }
			public Color color { get; set; }
			public Color colorMin { get; set; }
			public Color colorMax { get; set; }
			public Gradient gradient { get; set; }
			public MinMaxGradient(Color c) : this() { color = colorMin = colorMax = c; }
			public MinMaxGradient(Color min, Color max) : this() { mode = ParticleSystemGradientMode.TwoColors; colorMin = min; colorMax = max; color = max; }
			public static implicit operator MinMaxGradient(Color c) => new MinMaxGradient(c);
		}
		public struct Particle
		{
			public Vector3 position { get; set; }
			public Vector3 velocity { get; set; }
			public float remainingLifetime { get; set; }
			public float startLifetime { get; set; }
			public float startSize { get; set; }
			public Vector3 startSize3D { get; set; }
			public Color32 startColor { get; set; }
			public float rotation { get; set; }
			public Vector3 rotation3D { get; set; }
			public uint randomSeed { get; set; }
			[Obsolete] public float lifetime { get => remainingLifetime; set => remainingLifetime = value; }
			[Obsolete] public float size { get => startSize; set => startSize = value; }
			[Obsolete] public Color32 color { get => startColor; set => startColor = value; }
			public float GetCurrentSize(ParticleSystem system) => startSize;
			public Color32 GetCurrentColor(ParticleSystem system) => startColor;
		}
		public struct EmitParams { public Vector3 position { get; set; } public Vector3 velocity { get; set; } public float startSize { get; set; } public float startLifetime { get; set; } public Color32 startColor { get; set; } }
		internal sealed class Data
		{
			public float duration = 5f, startDelay, startLifetime = 5f, startSpeed = 5f, startSize = 1f, startRotation, gravityModifier, simulationSpeed = 1f, rateOverTime = 10f;
			public bool loop = true, playOnAwake = true, emission = true, prewarm;
			public Color startColor = Color.white; public int maxParticles = 1000;
			public ParticleSystemSimulationSpace space; public ParticleSystemScalingMode scaling;
		}
		internal readonly Data m_d = new Data();
		float m_start = -1f; bool m_paused;
		public struct MainModule
		{
			internal Data d;
			public float duration { get => d.duration; set => d.duration = value; }
			public bool loop { get => d.loop; set => d.loop = value; }
			public bool prewarm { get => d.prewarm; set => d.prewarm = value; }
			public bool playOnAwake { get => d.playOnAwake; set => d.playOnAwake = value; }
			public MinMaxCurve startDelay { get => d.startDelay; set => d.startDelay = value.constant; }
			public MinMaxCurve startLifetime { get => d.startLifetime; set => d.startLifetime = value.constant; }
			public MinMaxCurve startSpeed { get => d.startSpeed; set => d.startSpeed = value.constant; }
			public MinMaxCurve startSize { get => d.startSize; set => d.startSize = value.constant; }
			public float startSizeMultiplier { get => d.startSize; set => d.startSize = value; }
			public MinMaxCurve startRotation { get => d.startRotation; set => d.startRotation = value.constant; }
			public MinMaxGradient startColor { get => d.startColor; set => d.startColor = value.color; }
			public MinMaxCurve gravityModifier { get => d.gravityModifier; set => d.gravityModifier = value.constant; }
			public float simulationSpeed { get => d.simulationSpeed; set => d.simulationSpeed = value; }
			public int maxParticles { get => d.maxParticles; set => d.maxParticles = value; }
			public ParticleSystemSimulationSpace simulationSpace { get => d.space; set => d.space = value; }
			public ParticleSystemScalingMode scalingMode { get => d.scaling; set => d.scaling = value; }
		}
		public struct EmissionModule
		{
			internal Data d;
			public bool enabled { get => d.emission; set => d.emission = value; }
			public MinMaxCurve rateOverTime { get => d.rateOverTime; set => d.rateOverTime = value.constant; }
			public float rateOverTimeMultiplier { get => d.rateOverTime; set => d.rateOverTime = value; }
			[Obsolete] public MinMaxCurve rate { get => d.rateOverTime; set => d.rateOverTime = value.constant; }
		}
		public MainModule main => new MainModule { d = m_d };
		public EmissionModule emission => new EmissionModule { d = m_d };
		[Obsolete] public float duration => m_d.duration;
		[Obsolete] public bool loop { get => m_d.loop; set => m_d.loop = value; }
		[Obsolete] public Color startColor { get => m_d.startColor; set => m_d.startColor = value; }
		[Obsolete] public float startSize { get => m_d.startSize; set => m_d.startSize = value; }
		[Obsolete] public float startSpeed { get => m_d.startSpeed; set => m_d.startSpeed = value; }
		[Obsolete] public float startLifetime { get => m_d.startLifetime; set => m_d.startLifetime = value; }
		[Obsolete] public float startDelay { get => m_d.startDelay; set => m_d.startDelay = value; }
		[Obsolete] public float playbackSpeed { get => m_d.simulationSpeed; set => m_d.simulationSpeed = value; }
		[Obsolete] public bool playOnAwake { get => m_d.playOnAwake; set => m_d.playOnAwake = value; }
		[Obsolete] public int maxParticles { get => m_d.maxParticles; set => m_d.maxParticles = value; }
		[Obsolete] public bool enableEmission { get => m_d.emission; set => m_d.emission = value; }
		[Obsolete] public float emissionRate { get => m_d.rateOverTime; set => m_d.rateOverTime = value; }
		public float time { get => isPlaying ? Time.time - m_start : 0f; set { } }
		public int particleCount => 0;
		public bool isPlaying => m_start >= 0f && !m_paused && (m_d.loop || Time.time - m_start < m_d.duration + m_d.startDelay + m_d.startLifetime);
		public bool isStopped => m_start < 0f;
		public bool isPaused => m_paused;
		public bool isEmitting => isPlaying;
		IEnumerable<ParticleSystem> All(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
		public void Play() => Play(true);
		public void Play(bool withChildren) { foreach (var p in All(withChildren)) { p.m_start = Time.time; p.m_paused = false; } }
		public void Stop() => Stop(true);
		public void Stop(bool withChildren) { foreach (var p in All(withChildren)) p.m_start = -1f; }
		public void Stop(bool withChildren, ParticleSystemStopBehavior b) => Stop(withChildren);
		public void Pause() => Pause(true);
		public void Pause(bool withChildren) { foreach (var p in All(withChildren)) p.m_paused = true; }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Simulate(float t) { }
		public void Simulate(float t, bool withChildren) { }
		public void Simulate(float t, bool withChildren, bool restart) { }
		public void Simulate(float t, bool withChildren, bool restart, bool fixedTimeStep) { }
		public void Emit(int count) { }
		public void Emit(EmitParams p, int count) { }
		public bool IsAlive() => IsAlive(true);
		public bool IsAlive(bool withChildren) { foreach (var p in All(withChildren)) if (p.isPlaying) return true; return false; }
		public int GetParticles(Particle[] particles) => 0;
		public void SetParticles(Particle[] particles, int size) { }
		public ParticleSystem() { m_start = Time.time; }
	}
}
