/*
 * Plays particle effects picked by name hash from an inspector-set list, optionally with a sound
 * from a CAdxAudioController on the same object, and repeats them on other clients through RPCs.
 * The networked Play and PlayAtPoint overloads first play locally when the target includes this
 * client, then send an RPC whose handler calls the matching local overload. Every path resolves
 * its entry through GetEffectData and instantiates through the static Play, which does nothing on
 * a dedicated server and attaches CEffectAutoDestroy. Awake sets UseNetwork before base.Awake and
 * caches the audio controller that the sound steps check for.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// エフェクトコントローラー
/// </summary>
public class CEffectController : CMonoBehaviour
{
	/// <summary>
	/// エフェクトデータ
	/// </summary>
	[System.Serializable]
	public class CEffectData
	{
		/// <summary>
		/// Compared only after hashing with EffectNameToHash; the lookup returns the first match,
		/// so a later entry with the same name is never reached.
		/// </summary>
		public string		Name;//名前(通常は指名と同じ)
		public GameObject	Prefab;//エフェクトのプレハブ
		public Transform	AttachToTransform;//エフェクトを親にくっつける
		/// <summary>
		/// An empty string means no sound; the value must not be null, since both sound steps read
		/// its Length.
		/// </summary>
		public string		SeName;//同時に再生する効果音の名前
	}

	[SerializeField]
	private List<CEffectData>	m_EffectDataList = null;
	
	// ローカル用のサウンドコントローラー
	private CAdxAudioController m_AudioController;


	/// <summary>
	/// 文字列をエフェクトプレハブ名としてハッシング。
	/// エフェクトプレハブ名同士で被らないようにしましょう。
	/// </summary>
	/// <param name="i_Name">文字列</param>
	/// <returns>ハッシュ値</returns>
	public static int EffectNameToHash(string i_Name)
	{
		// Lookups compare only these ints, so two different names with the same hash resolve to
		// whichever entry comes first.
		return UnityEngine.Animator.StringToHash(i_Name);
	}
	

	/// <summary>
	/// エフェクトが存在するかチェック。
	/// 再生する前に必ずチェックして再生ボタンの表示に反映させましょう。
	/// </summary>
	/// <param name="i_NameHash">エフェクトの名前Hash</param>
	/// <returns>true:存在 false:存在しない</returns>
	public bool HasEffectData( int i_NameHash )
	{
		if( null == this.m_EffectDataList ) {
			return false;
		}
		
		// GetEffectData logs a warning on a miss, so a false result here is also logged.
		CEffectData elem = this.GetEffectData( i_NameHash );
		if( null == elem ) {
			return false;
		}


		return true;
	}

	/// <summary>
	/// エフェクトのデータの参照渡し
	/// 内部で使用。
	/// </summary>
	/// <param name="i_NameHash">エフェクトの名前Hash</param>
	/// <returns>対応したエフェクトのデータ(null:参照先が見つからない) </returns>
	private CEffectData GetEffectData( int i_NameHash )
	{
		if( null == this.m_EffectDataList ) {
			return null;
		}


		// Holds the last entry named "HitObj"; it is returned only when "HitCover" is requested
		// and no entry matches that hash exactly.
		CEffectData dmpElem = null;
		foreach( CEffectData elem in this.m_EffectDataList ) {
			// Every name is hashed again on each lookup, one hash per entry scanned until a match.
			int effectHash = CEffectController.EffectNameToHash( elem.Name );
			if( effectHash == i_NameHash ) {
				return elem;
			}

			if( effectHash == CEffectController.EffectNameToHash("HitObj") ) {
				dmpElem = elem;
			}
		}

		if ( i_NameHash == CEffectController.EffectNameToHash( "HitCover" ) && dmpElem != null ) {
			return dmpElem;
		}

		// Logs the hash, not the name, because only the hash reaches this method.
		Debug.LogWarning( "CEffectController on gameobj: " + gameObject.name + " could not find fx: " + i_NameHash );
		return null;
	}

    /// <summary>
    /// get effect gameobject 
    /// </summary>
    /// <param name="i_NameHash">エフェクトの名前Hash</param>
    /// <returns></returns>
    public GameObject GetEffectPrefab( int i_NameHash )
    {
        CEffectData elem = this.GetEffectData( i_NameHash );
        if( null == elem ) {
            return null;
        }
        return elem.Prefab;
    }

	/// <summary>
	/// エフェクトを再生する。
	/// </summary>
	/// <param name="i_Prefab">エフェクトのプレハブ</param>
	/// <param name="i_Parent">親</param>
	/// <param name="i_vPos">座標</param>
	/// <param name="i_qRot">方向</param>
	/// <param name="i_bAutoDestroy">再生時間が終わったら消えるか trueなら消える</param>
	/// <param name="i_Scale">エフェクトのスケール</param>
    /// <returns></returns>
	public static GameObject Play( GameObject i_Prefab, Transform i_Parent, Vector3 i_vPos, Quaternion i_qRot, bool i_bAutoDestroy = true, float i_Scale = 1.0f )
	{
		// On a dedicated server nothing is instantiated, and callers get null just as for any
		// other failure.
		if( CMonoSingleton<CNetworkManager>.Instance.NetMode == ENetMode.DedicatedServer ) {
			return null;
		}

		//存在する？
		if( null == i_Prefab ) {
			return null;
		}
		
		// The prefab root must own a ParticleSystem, whose loop and duration later pick the
		// auto-destroy mode. Before spawning, the prefab's own rotation is composed onto i_qRot
		// and its local position, rotated by the result, is added as an offset; with identity
		// rotations and a prefab at (0,1,0), the effect appears one unit above i_vPos.
		ParticleSystem particleSys = i_Prefab.GetComponent<ParticleSystem>();
		if( null == particleSys ) {//パーティクルシステムではない
			return null;
		}


		//回転を適応
		i_qRot *= i_Prefab.transform.rotation;

		//座標適応
		i_vPos += ( i_qRot * i_Prefab.transform.position );

		//生成
		GameObject elem = Object.Instantiate( i_Prefab, i_vPos, i_qRot ) as GameObject;
		if( elem == null ) {//何故か生成失敗した
			return null;
		}

		//親を設定
		if( null != i_Parent ) {
			// Passing true keeps the world pose just computed while parenting.
			elem.transform.SetParent( i_Parent, true );
		}
		
        // Scales startSize on every ParticleSystem in the instance, root included; a scale of 0.5
        // halves each size, 1.0 leaves them unchanged.
        ParticleSystem[] particleSysList = elem.GetComponentsInChildren<ParticleSystem>();
        foreach ( ParticleSystem p in particleSysList ) {
            p.startSize *= i_Scale;
        }

		//破棄設定
		if( i_bAutoDestroy ) {
			CEffectAutoDestroy destroy = elem.AddComponent<CEffectAutoDestroy>();
			// A looping system would stay alive indefinitely, so it gets a timer of one duration;
			// a non-looping one is removed once IsAlive turns false.
			if( particleSys.loop ) {
				destroy.DestroyTime = particleSys.duration;
			}
		}

		return elem;
	}

	/// <summary>
	/// 指定座標にエフェクトを再生する。
	/// </summary>
	/// <param name="i_vPos">座標</param>
	/// <param name="i_qRot">方向</param>
	/// <param name="i_NameHash">エフェクトの名前Hash</param>
	/// <param name="i_bAutoDestroy">破棄するか trueなら破棄する</param>
    /// <returns></returns>
	public GameObject PlayAtPoint( Vector3 i_vPos, Quaternion i_qRot, int i_NameHash, bool i_bAutoDestroy = true )
	{
		CEffectData elem = this.GetEffectData( i_NameHash );
		if( null == elem ) {
			return null;
		}
		
		// Spawned unparented at the default scale of 1.
		GameObject obj = CEffectController.Play( elem.Prefab, null, i_vPos, i_qRot, i_bAutoDestroy );


		// 効果音を鳴らす。
		const int IF_LENGTH = 0;
		// The sound plays at i_vPos even when the static Play returned null.
		if( IF_LENGTH < elem.SeName.Length && null != this.m_AudioController ) {
			this.m_AudioController.PlayAtPoint( i_vPos, this.m_AudioController.GetCueId(elem.SeName), 1.0f );
		}

		return obj;
    }
	
	/// <summary>
	/// エフェクトを再生する。
	/// </summary>
	/// <param name="i_NameHash">エフェクトの名前Hash</param>
	/// <param name="i_bAutoDestroy">自動で消去するか trueなら消去する</param>
	/// <param name="i_Scale">エフェクトのスケール</param>
    /// <returns></returns>
    public GameObject Play( int i_NameHash, bool i_bAutoDestroy = true, float i_Scale = 1.0f , int cueId = 0)
	{
		CEffectData elem = this.GetEffectData( i_NameHash );
		if( null == elem ) {
			Debug.LogWarning( "Can not found Effect NameHash=" + i_NameHash );
			return null;
		}

		if( null == elem.Prefab ) {
			return null;
		}

		Vector3 vPos;
		Quaternion qRot;
		// AttachToTransform supplies both the spawn pose and the parent; without it the effect
		// spawns at this object's pose with no parent.
		if( null != elem.AttachToTransform ) {
			vPos = elem.AttachToTransform.position;
			qRot = elem.AttachToTransform.rotation;
		} else {
			vPos = this.transform.position;
			qRot = this.transform.rotation;
		}


		// SE再生
		if( cueId > 0 ) {
			if( null != this.m_AudioController ) {
				this.m_AudioController.Play( cueId, 1f, true );
			}
		} else {
			const int IF_LENGTH = 0;
			if( IF_LENGTH < elem.SeName.Length && null != this.m_AudioController ) {
				this.m_AudioController.Play( elem.SeName, 1.0f, true );
			}
		}


		// The sound has already started before this call, so it plays even if the effect fails to
		// spawn.
		return CEffectController.Play( elem.Prefab, elem.AttachToTransform, vPos, qRot, i_bAutoDestroy, i_Scale );
	}

	/// <summary>
	/// エフェクトを任意で再生する。
	/// </summary>
	/// <param name="i_eNetTargets">NetworkTargetsのEnum エフェクトの再生対象</param>
	/// <param name="i_NameHash">エフェクトの名前Hash</param>
	/// <param name="i_Scale">エフェクトのスケール</param>
	public bool Play( ENetTargets i_eNetTargets, int i_NameHash, float i_Scale = 1.0f , int cueId = 0)
	{
		CEffectData elem = this.GetEffectData( i_NameHash );
		// Checked before playing or sending, so a missing entry or prefab means no local effect
		// and no RPC.
		if( null == elem || null == elem.Prefab ) {
			return false;
		}


		//ローカルで実行
		if( CNetworkManager.IsLocalTarget(i_eNetTargets) ) {
			// Local playback always uses auto-destroy.
			this.Play( i_NameHash, true, i_Scale, cueId );
		}

		//RPCを送信する
		if( null != this.NetworkView && ENetTargets.Local != i_eNetTargets )
            this.NetworkView.RPC("RPC_PlayEffect", i_eNetTargets, true, i_NameHash, cueId);

        // Returns true once the entry and prefab exist, regardless of whether anything was spawned
        // locally or sent.
        return true;
    }

    /// <summary>
    /// Runs on receiving clients and always plays with auto-destroy at scale 1.0, so the sender's
    /// scale is not applied here.
    /// </summary>
    [PunRPC]
    [RPC]
    protected void RPC_PlayEffect( int i_NameHash , int cueId)
	{
		//ローカルで実行
		Play( i_NameHash, true, 1.0f, cueId );
	}

	/// <summary>
	/// エフェクトを指定位置で任意で再生する。
	/// </summary>
	/// <param name="i_eNetTargets">NetworkTargetsのEnum エフェクトの再生対象</param>
	/// <param name="i_vPos">座標</param>
	/// <param name="i_qRot">方向</param>
	/// <param name="i_NameHash">エフェクトの名前Hash</param>
	public bool PlayAtPoint( ENetTargets i_eNetTargets, Vector3 i_vPos, Quaternion i_qRot, int i_NameHash )
	{
		CEffectData elem = this.GetEffectData( i_NameHash );
		if( null == elem || null == elem.Prefab ) {
			return false;
		}

		//ローカルで実行
		if( CNetworkManager.IsLocalTarget(i_eNetTargets) ) {
			// Local playback uses the single-point overload, which plays the entry's SeName at the
			// same position.
			this.PlayAtPoint( i_vPos, i_qRot, i_NameHash );
		}

		//RPCを送信する
		if (this.NetworkView != null && ENetTargets.Local != i_eNetTargets)
            this.NetworkView.RPC("RPC_PlayEffectAtPoint", i_eNetTargets, true, i_vPos, i_qRot, i_NameHash);

        return true;
    }
    /// <summary>
    /// Runs on receiving clients and repeats the local PlayAtPoint with auto-destroy on.
    /// </summary>
    [PunRPC]
    [RPC]
    protected void RPC_PlayEffectAtPoint( Vector3 i_vPos, Quaternion i_qRot, int i_NameHash )
	{
		//ローカルで実行
		this.PlayAtPoint( i_vPos, i_qRot, i_NameHash );
	}


    protected override void Awake()
	{
		// Set before base.Awake runs.
		this.UseNetwork = true;

		// MonoBehaviour 初期化
		base.Awake();

		// May be null; every sound step checks it and then plays nothing.
		this.m_AudioController = this.GetComponent<CAdxAudioController>();
	}
}
