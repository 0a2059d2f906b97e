/*
 * A singleton that plays one-shot sound effects on temporary GameObjects, music on one AudioSource
 * it adds to itself, and hashed system SEs through a CAudioController. It also switches between a
 * persistent static AudioListener and an optional scene listener. Registering a scene listener
 * disables the others, and unregistering re-enables the static one. Playback methods return false
 * on dedicated servers, while muted or without a clip.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSoundManager : CMonoSingleton<CSoundManager>
{
	public enum ECommonBGM
	{
		OutGame_Menu,
		Battle_Main,
		Battle_Last1min,
		Result_Win,
		Result_Lose,
		Result_Draw,
		Scenario,
	}

	/// <summary>
	/// Creates the persistent listener on first use if OnInitialize has not. It starts enabled only
	/// when no scene listener is registered.
	/// </summary>
	public static AudioListener StaticAudioListner
	{
		get
		{
			if (s_StaticAudioListner == null)
			{
				GameObject go = new GameObject("StaticAudioListner");
				DontDestroyOnLoad(go);
				s_StaticAudioListner = go.AddComponent<AudioListener>();
				s_StaticAudioListner.enabled = ( s_SceneAudioListner == null );
			}

			return s_StaticAudioListner;
		}
	}

	/// <summary>
	/// While BGM is muted this reports false even if the source is playing, which BGMVol and
	/// PlayBGM rely on.
	/// </summary>
	public bool IsPlayingBGM
	{
		get
		{
			if (m_MuteBGM || CObjectExtension.CheckNull(m_CurrentBGMSource) || !m_CurrentBGMSource.isPlaying)
			{
				return false;
			}
			return true;
		}
	}

	public float BGMVol
	{
		get
		{
			return m_VolBGM;
		}
		set
		{
			// The new volume reaches the source only while music is playing; otherwise the next
			// PlayBGM applies it.
			m_VolBGM = value;

			if (IsPlayingBGM)
			{
				m_CurrentBGMSource.volume = m_VolBGM;
			}
		}
	}

	public float SEVol
	{
		get
		{
			return m_VolSE;
		}
		set
		{
			// Affects only sounds started afterwards; effects already playing keep the volume they
			// started with.
			m_VolSE = value;
		}
	}

	protected override void OnInitialize()
	{
		if (s_StaticAudioListner == null)
		{
			GameObject go = new GameObject("StaticAudioListner");
			DontDestroyOnLoad(go);
			s_StaticAudioListner = go.AddComponent<AudioListener>();
			s_StaticAudioListner.enabled = (s_SceneAudioListner == null);
		}

		m_CurrentBGMSource = gameObject.AddComponent<AudioSource>();
	}

	/// <summary>
	/// Fully 3D (spatialBlend 1) with a default range of 1 to 2 units. The parent is set after the
	/// position, so the object keeps world position i_Pos and then follows the parent.
	/// </summary>
	public bool PlaySE3D(Transform i_Parent, AudioClip i_SE, Vector3 i_Pos, float i_minDistance = 1.0f, float i_maxDistance = 2.0f)
	{
		if ( CMonoSingleton<CNetworkManager>.Instance.NetMode == ENetMode.DedicatedServer )
		{
			return false;
		}

		if (m_MuteSE || CObjectExtension.CheckNull(i_SE))
		{
			return false;
		}

		GameObject go = new GameObject("SE3D");
		go.transform.position = i_Pos;
		if (i_Parent != null)
		{
			go.transform.parent = i_Parent;
		}
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = i_SE;
		source.minDistance = i_minDistance;
		source.maxDistance = i_maxDistance;
		source.spatialBlend = 1f;
		source.volume = m_VolSE;
		source.Play();

		// Each call removes its own temporary object after the clip length; looping is never
		// enabled.
		Destroy(go, i_SE.length);
		return true;
	}

	public bool PlaySE3D(AudioClip i_SE, Vector3 i_Pos, float i_minDistance = 1.0f, float i_maxDistance = 2.0f)
	{
		return PlaySE3D(null, i_SE, i_Pos, i_minDistance, i_maxDistance);
	}

	public bool PlaySE(AudioClip i_SE)
	{
		if ( CMonoSingleton<CNetworkManager>.Instance.NetMode == ENetMode.DedicatedServer )
		{
			return false;
		}

		if (
			m_MuteSE ||
			i_SE == null)
		{
			return false;
		}

		GameObject go = new GameObject("SE");
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = i_SE;
		source.spatialBlend = 0f;
		source.volume = m_VolSE;
		source.Play();

		Destroy(go, i_SE.length);

		return true;
	}

	/// <summary>
	/// Stops current music through StopBGM, which also clears the clip, then assigns the new clip
	/// with the current BGM volume.
	/// </summary>
	public bool PlayBGM(AudioClip i_BGM, bool i_IsLoop = true)
	{
		if ( CMonoSingleton<CNetworkManager>.Instance.NetMode == ENetMode.DedicatedServer )
		{
			return false;
		}

		if (m_MuteBGM || CObjectExtension.CheckNull(m_CurrentBGMSource) || CObjectExtension.CheckNull(i_BGM))
		{
			return false;
		}

		if ( IsPlayingBGM )
		{
			StopBGM();
		}

		m_CurrentBGMSource.clip = i_BGM;
		m_CurrentBGMSource.volume = m_VolBGM;
		m_CurrentBGMSource.loop = i_IsLoop;
		m_CurrentBGMSource.Play();

		return true;
	}

	/// <summary>
	/// Does nothing and returns false while BGM is muted or nothing is playing.
	/// </summary>
	public bool StopBGM()
	{
		if (m_MuteBGM || CObjectExtension.CheckNull(m_CurrentBGMSource) || !m_CurrentBGMSource.isPlaying)
		{
			return false;
		}

		m_CurrentBGMSource.Stop();
		m_CurrentBGMSource.clip = null;

		return true;
	}

	/// <summary>
	/// These ids are hashes of clip names. They must match Name entries in the CAudioController's
	/// clip list for PlaySysSE to find them.
	/// </summary>
	public static readonly int SeId_Ok				= CAudioController.AudioClipNameToHash("Ok");
	public static readonly int SeId_Cancel			= CAudioController.AudioClipNameToHash("Cancel");
	public static readonly int SeId_Start			= CAudioController.AudioClipNameToHash("Start");
	public static readonly int SeId_Text			= CAudioController.AudioClipNameToHash("Text");
	public static readonly int SeId_Popup			= CAudioController.AudioClipNameToHash("Popup");
	public static readonly int SeId_EventWin		= CAudioController.AudioClipNameToHash("EventWindow");
	public static readonly int SeId_Synthetic		= CAudioController.AudioClipNameToHash("Synthetic");
	public static readonly int SeId_LobbyIn			= CAudioController.AudioClipNameToHash("LobbyIn");
	public static readonly int SeId_MatchOk			= CAudioController.AudioClipNameToHash("MatchOk");
	public static readonly int SeId_Get				= CAudioController.AudioClipNameToHash("Get");
	public static readonly int SeId_Buy				= CAudioController.AudioClipNameToHash("Buy");
	public static readonly int SeId_CharaGet		= CAudioController.AudioClipNameToHash("CharaGet");

	public static readonly int SeId_Count			= CAudioController.AudioClipNameToHash("Count");
	public static readonly int SeId_Slide			= CAudioController.AudioClipNameToHash("Slide");
	public static readonly int SeId_Tab				= CAudioController.AudioClipNameToHash("Tab");

	//----------------------------------------
	// ゲーム内SE
	//----------------------------------------
	public static readonly int SeId_IG_WeaponWin		= CAudioController.AudioClipNameToHash("IG_WeaponWindow");
	public static readonly int SeId_IG_RewardGet		= CAudioController.AudioClipNameToHash("IG_RewardGet");
	public static readonly int SeId_IG_LevelUp			= CAudioController.AudioClipNameToHash("IG_LevelUp");
	public static readonly int SeId_IG_Respawn			= CAudioController.AudioClipNameToHash("IG_Respawn");
	public static readonly int SeId_IG_Hit				= CAudioController.AudioClipNameToHash("IG_Hit");
	public static readonly int SeId_IG_TakeDamage0		= CAudioController.AudioClipNameToHash("IG_TakeDamage0");
	public static readonly int SeId_IG_TakeDamage1		= CAudioController.AudioClipNameToHash("IG_TakeDamage1");

	[SerializeField]
	private CAudioController m_AudioController;

	[SerializeField]
	List<AudioClip> m_CommonBGMList;

	public bool m_MuteSE;
	public bool m_MuteBGM;

	AudioSource m_CurrentBGMSource;
	float m_VolSE = 1.0f;
	float m_VolBGM = 1.0f;

	private static AudioListener s_StaticAudioListner;
	private static AudioListener s_SceneAudioListner;

	public bool PlaySysSE( int i_SeId )
	{
		if ( m_AudioController == null )
		{
			return false;
		}

		if (m_MuteSE)
		{
			return false;
		}

		// The SE volume is passed as the per-call volume, so the controller's base volume scales
		// it again; a non-negative slot means success.
		int slot = m_AudioController.Play( i_SeId, m_VolSE );

		return ( 0 <= slot );
	}

	/// <summary>
	/// Only one scene listener is enabled at a time: the static listener and any previous scene
	/// listener are disabled first. Passing null behaves like UnregisSceneAudioListner.
	/// </summary>
	public static void RegisSceneAudioListner(AudioListener i_Listner)
	{
		if (i_Listner != null)
		{
			if (s_StaticAudioListner != null)
			{
				s_StaticAudioListner.enabled = false;
			}

			if (s_SceneAudioListner != null)
			{
				s_SceneAudioListner.enabled = false;
			}

			s_SceneAudioListner = i_Listner;
			s_SceneAudioListner.enabled = true;
		}
		else
		{
			UnregisSceneAudioListner();
		}
	}

	/// <summary>
	/// Falls back to the static listener; if that was never created, no listener managed here
	/// remains enabled.
	/// </summary>
	public static void UnregisSceneAudioListner()
	{
		if (s_SceneAudioListner != null)
		{
			s_SceneAudioListner.enabled = false;
			s_SceneAudioListner = null;
		}

		if (s_StaticAudioListner != null)
		{
			s_StaticAudioListner.enabled = true;
		}
	}


}
