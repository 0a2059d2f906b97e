/*
 * Plays named clips through a fixed pool of AudioSource slots on one GameObject, finding each clip
 * by the Animator string hash of its configured name. Awake builds the pool from the required
 * AudioSource plus further AudioSources added up to MaxSlotCount. Play picks an idle slot, or else
 * the one furthest into its clip, and PlaySlot loads the clip, loop flag and clamped volume into
 * it. PlayAtPoint spawns a temporary GameObject that copies slot 0's settings instead. The
 * ENetTargets overloads play locally when this peer is targeted, and send the call as an RPC by
 * name when a NetworkView exists and the target is not Local.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class CAudioController : CMonoBehaviour
{
	public int MaxSlotCount
	{
		get { return m_MaxSlotCount; }
	}

	public bool Mute
	{
		// The getter reports only slot 0's mute state, while the setter applies the value to every
		// slot.
		get { return m_aAudioSources != null ? m_aAudioSources[0].mute : false; }
		set
		{
			if (m_aAudioSources != null)
			{
				foreach (AudioSource audioSource in m_aAudioSources)
				{
					audioSource.mute = value;
				}
			}
		}
	}

	/// <summary>
	/// Animator.StringToHash maps the same name to the same int every time, and clip lookup
	/// compares against this hash of each entry's Name.
	/// </summary>
	public static int AudioClipNameToHash(string i_Name)
	{
		return Animator.StringToHash(i_Name);
	}

	public bool HasAudioClipData(int i_NameHash, bool i_bNeedAudioClip = false)
	{
		if (m_AudioClipDataList == null)
		{
			return false;
		}

		CAudioClipData data = GetAudioClipData(i_NameHash);
		if (data == null)
		{
			return false;
		}
		if (i_bNeedAudioClip && data.Clip == null)
		{
			return false;
		}
		return true;
	}

	public int GetIdleSlot()
	{
		if (m_aAudioSources == null)
		{
			return -1;
		}

		for (int i = 0; i < m_aAudioSources.Length; ++i)
		{
			if (!m_aAudioSources[i].isPlaying)
			{
				return i;
			}
		}

		return -1;
	}

	/// <summary>
	/// Returns the first slot that is not playing. If every slot is playing, it returns the one
	/// with the largest playback position. For example, with all slots playing at times 0.5, 2.0
	/// and 1.2, slot 1 is chosen. Starting playedTime at -1 lets a slot at time 0 still be chosen.
	/// Returns -1 when the pool was never built.
	/// </summary>
	public int GetIdleOrPlayedOldestSlot()
	{
		if (m_aAudioSources == null)
		{
			return -1;
		}

		float playedTime = -1.0f;
		int selectedSlot = -1;
		for (int i = 0; i < m_aAudioSources.Length; ++i)
		{
			AudioSource source = m_aAudioSources[i];
			if (!source.isPlaying)
			{
				return i;
			}

			if (playedTime < source.time)
			{
				playedTime = source.time;
				selectedSlot = i;
			}
		}

		return selectedSlot;
	}

	AudioSource GetAudioSource(int i_Slot)
	{
		if (m_aAudioSources == null)
		{
			return null;
		}

		if (i_Slot < 0 || m_aAudioSources.Length <= i_Slot)
		{
			return null;
		}

		return m_aAudioSources[i_Slot];
	}

	/// <summary>
	/// A linear scan that hashes every entry's Name on each call. If names are duplicated, the
	/// first matching entry in the list wins.
	/// </summary>
	CAudioClipData GetAudioClipData(int i_NameHash)
	{
		if (m_AudioClipDataList == null)
		{
			return null;
		}

		foreach (CAudioClipData data in m_AudioClipDataList)
		{
			int hash = AudioClipNameToHash(data.Name);
			if (hash == i_NameHash)
			{
				return data;
			}
		}

		return null;
	}

	public AudioClip GetAudioClip(int i_NameHash)
	{
		CAudioClipData data = GetAudioClipData(i_NameHash);
		if (data == null)
		{
			return null;
		}
		return data.Clip;
	}

	public int Play(int i_NameHash, float i_Vol = 1.0f)
	{
		int slot = GetIdleOrPlayedOldestSlot();
		return PlaySlot(slot, i_NameHash, i_Vol);
	}

	/// <summary>
	/// Returns the slot on success. Returns -1 on a dedicated server, for a bad slot or an unknown
	/// hash, or when the entry has no clip. Volume is i_Vol times m_BaseVolume clamped to 0..1, so
	/// 0.8 with a base of 1.5 gives 1.2, which becomes 1.0.
	/// </summary>
	public int PlaySlot(int i_Slot, int i_NameHash, float i_Vol = 1.0f)
	{
		if ( CMonoSingleton<CNetworkManager>.Instance.NetMode == ENetMode.DedicatedServer )
		{
			return -1;
		}

		AudioSource source = GetAudioSource(i_Slot);
		if (source == null)
		{
			Debug.LogWarning("Invalid audio slot. Slot=" + i_Slot);
			return -1;
		}

		CAudioClipData data = GetAudioClipData(i_NameHash);
		if (data == null)
		{
			Debug.LogWarning("Can not found AudioClip NameHash=" + i_NameHash);
			return -1;
		}

		if (data.Clip == null)
			return -1;

		// Stopping before the clip is swapped cuts off whatever the slot was playing, including a
		// looping clip.
		source.Stop();
		source.clip = data.Clip;
		source.loop = data.IsLoop;
		source.volume = Mathf.Clamp01(i_Vol * m_BaseVolume);
		source.Play();

		return i_Slot;
	}

	public bool IsSlotPlaying(int i_Slot)
	{
		AudioSource source = GetAudioSource(i_Slot);
		if (source == null)
		{
			return false;
		}

		return source.isPlaying;
	}

	public bool IsPlaying()
	{
		if (m_aAudioSources == null)
		{
			return false;
		}

		foreach (AudioSource audioSource in m_aAudioSources)
		{
			if (audioSource.isPlaying)
			{
				return true;
			}
		}

		return false;
	}

	public void StopSlot(int i_Slot)
	{
		AudioSource source = GetAudioSource(i_Slot);
		if (source == null)
		{
			Debug.LogWarning("Invalid audio slot. Slot=" + i_Slot);
			return;
		}

		source.Stop();
	}

	public void Stop()
	{
		if (m_aAudioSources == null)
		{
			return;
		}

		foreach (AudioSource audioSource in m_aAudioSources)
		{
			audioSource.Stop();
		}
	}

	/// <summary>
	/// Leaves the pool alone and builds a one-shot AudioSource at i_vPos. It inherits slot 0's
	/// spatial and mixer settings but is unmuted, does not play on awake and never loops.
	/// </summary>
	public AudioSource PlayAtPoint(Vector3 i_vPos, int i_NameHash, float i_Vol = 1.0f)
	{
		if (CMonoSingleton<CNetworkManager>.Instance.NetMode == ENetMode.DedicatedServer)
		{
			return null;
		}

		if (m_aAudioSources == null)
		{
			return null;
		}

		CAudioClipData data = GetAudioClipData(i_NameHash);
		if (data == null)
		{
			Debug.LogWarning("Can not found AudioClip NameHash=" + i_NameHash);
			return null;
		}

		if (data.Clip == null) return null;

		GameObject go = new GameObject("Sound(" + data.Clip.name + ")");
		go.transform.position = i_vPos;
		AudioSource source = go.AddComponent<AudioSource>();
		source.bypassEffects = m_aAudioSources[0].bypassEffects;
		source.bypassListenerEffects = m_aAudioSources[0].bypassListenerEffects;
		source.bypassReverbZones = m_aAudioSources[0].bypassReverbZones;
		source.dopplerLevel = m_aAudioSources[0].dopplerLevel;
		source.ignoreListenerPause = m_aAudioSources[0].ignoreListenerPause;
		source.ignoreListenerVolume = m_aAudioSources[0].ignoreListenerVolume;
		source.maxDistance = m_aAudioSources[0].maxDistance;
		source.minDistance = m_aAudioSources[0].minDistance;
		source.mute = false;

		source.outputAudioMixerGroup = m_aAudioSources[0].outputAudioMixerGroup;
		source.panStereo = m_aAudioSources[0].panStereo;
		source.pitch = m_aAudioSources[0].pitch;
		source.playOnAwake = false;
		source.priority = m_aAudioSources[0].priority;
		source.reverbZoneMix = m_aAudioSources[0].reverbZoneMix;
		source.rolloffMode = m_aAudioSources[0].rolloffMode;
		source.spatialBlend = m_aAudioSources[0].spatialBlend;
		source.spread = m_aAudioSources[0].spread;
		source.velocityUpdateMode = m_aAudioSources[0].velocityUpdateMode;

		// Destruction is scheduled before Play and timed to the clip length in seconds.
		GameObject.Destroy(go, data.Clip.length);
		source.Stop();
		source.clip = data.Clip;
		source.loop = false;
		source.volume = Mathf.Clamp01(i_Vol * m_BaseVolume);
		source.Play();

		return source;
	}

	public bool Play(ENetTargets i_eNetTargets, int i_NameHash, float i_Vol=1.0f)
	{
		int slot = GetIdleOrPlayedOldestSlot();
		return Play(i_eNetTargets, slot, i_NameHash, i_Vol);
	}

	/// <summary>
	/// Checks the slot and the clip first, so bad input triggers neither the local play nor the
	/// RPC. After that it returns true whether or not the local PlaySlot succeeds.
	/// </summary>
	public bool Play(ENetTargets i_eNetTargets, int i_Slot, int i_NameHash, float i_Vol=1.0f)
	{
		AudioSource source = GetAudioSource(i_Slot);
		AudioClip clip = GetAudioClip(i_NameHash);
		if (source == null || clip == null)
		{
			return false;
		}

		if( CNetworkManager.IsLocalTarget(i_eNetTargets) )
		{
			PlaySlot(i_Slot, i_NameHash, i_Vol);
		}

		if ( NetworkView != null && i_eNetTargets != ENetTargets.Local )
		{
			// The string must match the RPC method name exactly, because the RPC is dispatched by
			// name.
			NetworkView.RPC("RPC_PlayAudioClip_", i_eNetTargets, true, i_Slot, i_NameHash, i_Vol);
		}

		return true;
	}

	[PunRPC]
	[RPC]
	protected void RPC_PlayAudioClip_(int i_Slot, int i_NameHash, float i_Vol)
	{
		int slot;

		// A negative slot lets the receiving peer choose its own idle or longest-playing slot.
		if ( i_Slot < 0 )  slot = GetIdleOrPlayedOldestSlot();
		else               slot = i_Slot;

		PlaySlot(slot, i_NameHash, i_Vol);
	}

	public void Stop(ENetTargets i_eNetTargets, int i_Slot)
	{
		if ( CNetworkManager.IsLocalTarget(i_eNetTargets) )
		{
			RPC_StopAudioClip_(i_Slot);
		}

		if ( NetworkView != null && i_eNetTargets != ENetTargets.Local )
		{
			NetworkView.RPC("RPC_StopAudioClip_", i_eNetTargets, true, i_Slot);
		}
	}

	[PunRPC]
	[RPC]
	protected void RPC_StopAudioClip_(int i_Slot)
	{
		// A negative slot stops every slot; any other value stops only that slot.
		if ( i_Slot < 0 )  Stop();
		else               StopSlot(i_Slot);
	}

	public bool PlayAtPoint(ENetTargets i_eNetTargets, Vector3 i_vPos, int i_NameHash, float i_Vol=1.0f)
	{
		AudioClip clip = GetAudioClip(i_NameHash);
		if (m_aAudioSources == null || clip == null)
		{
			return false;
		}

		if ( CNetworkManager.IsLocalTarget(i_eNetTargets) )
		{
			PlayAtPoint(i_vPos, i_NameHash, i_Vol);
		}

		if ( NetworkView != null && i_eNetTargets != ENetTargets.Local )
		{
			NetworkView.RPC("RPC_PlayAudioClipAtPoint_", i_eNetTargets, true, i_vPos, i_NameHash, i_Vol);
		}

		return true;
	}

	[PunRPC]
	[RPC]
	protected void RPC_PlayAudioClipAtPoint_(Vector3 i_vPos, int i_NameHash, float i_Vol)
	{
		PlayAtPoint(i_vPos, i_NameHash, i_Vol);
	}

	/// <summary>
	/// UseNetwork is set before base.Awake, so it is already true when the base class's Awake runs.
	/// </summary>
	protected override void Awake()
	{
		if( GetComponent<CNetworkView>() != null )
		{
			UseNetwork = true;
		}

		base.Awake();

		// A non-positive serialized count is raised to 1, so slot 0 exists; Mute and PlayAtPoint
		// read m_aAudioSources[0].
		if (m_MaxSlotCount <= 0)
		{
			m_MaxSlotCount = 1;
		}

		AudioSource audioSrc = GetComponent<AudioSource>();
		if (audioSrc != null)
		{
			audioSrc.playOnAwake = false;

			m_aAudioSources = new AudioSource[m_MaxSlotCount];
			m_aAudioSources[0] = audioSrc;
			for (int i = 1; i < m_aAudioSources.Length; ++i)
			{
				m_aAudioSources[i] = gameObject.AddComponent<AudioSource>(audioSrc);
			}
		}
	}

	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
	}

	[Serializable]
	public class CAudioClipData
	{
		public string    Name;
		public AudioClip Clip;
		public bool      IsLoop;
	}

	/// <summary>
	/// Stays null until Awake finds an AudioSource; each method that reads it checks for null
	/// first.
	/// </summary>
	AudioSource[] m_aAudioSources;

	[SerializeField]
	private List<CAudioClipData> m_AudioClipDataList;

	[SerializeField]
	private int m_MaxSlotCount = 1;

	/// <summary>
	/// Multiplies every requested volume before the result is clamped in PlaySlot and PlayAtPoint.
	/// </summary>
	[SerializeField]
	private float m_BaseVolume = 1.0f;
}
