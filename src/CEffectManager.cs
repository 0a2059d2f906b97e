/*
 * Singleton that spawns particle prefabs, given directly or picked by index from an inspector
 * list, and always attaches CEffectAutoDestroy to them. Every overload routes into PlayFX with a
 * parent, which skips dedicated servers and prefabs without a root ParticleSystem.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// エフェクトマネージャー このManagerを利用して、エフェクトを動かすことを推奨します。
/// </summary>
public class CEffectManager : CMonoSingleton<CEffectManager>
{
	#region types

	public enum ECommonEffectType
	{
		DamageDir = 0,    //ヒットエフェクト
	}

    #endregion types

    public List<GameObject> m_CommonEffectList;

	public GameObject PlayFX( Transform i_Parent, GameObject i_FX, Vector3 i_vPos, Quaternion i_qRot )
	{
		if( CMonoSingleton<CNetworkManager>.Instance.NetMode == ENetMode.DedicatedServer ) {
			return null;
		}

		if ( null == i_FX ) {
			return null;
		}

		
		ParticleSystem particleSys = i_FX.GetComponent<ParticleSystem>();
		if ( particleSys == null ) { //パーティクルシステムではない
			return null;
		}


		//座標適応
		i_vPos += ( i_qRot * i_FX.transform.position );

		//生成
		GameObject elem = Instantiate( i_FX, i_vPos, i_qRot ) as GameObject;
		if ( null == elem ) { //何故か生成失敗した
			return null;
		}

        if( null != i_Parent ) {
        // Assigning parent keeps the instance's world pose.
        elem.transform.parent = i_Parent;
        }


        //破棄設定
        // 破棄を遅延。
        CEffectAutoDestroy destroy = elem.AddComponent<CEffectAutoDestroy>();
		// Looping effects are removed after one duration; others are removed when no particle is
		// alive.
		if( particleSys.loop ) {
			destroy.DestroyTime = particleSys.duration;
		}

		return elem;
	}

	public bool PlayFX( GameObject i_FX, Vector3 i_Pos, Quaternion i_qRot )
	{
		GameObject elem = this.PlayFX( null, i_FX, i_Pos, i_qRot );
		return ( elem != null ) ? true : false;
	}



	public GameObject PlayCommonFX( Transform i_Parent, int i_FXID, Vector3 i_vPos, Quaternion i_qRot)
	{
		// The ID is a list index; any value at or past Count yields null.
		if ( i_FXID >= m_CommonEffectList.Count )
			return null;

		GameObject FX = m_CommonEffectList[ i_FXID ];
		if ( FX == null ) {
			return null;
		}

		return this.PlayFX( i_Parent, FX, i_vPos, i_qRot );
	}

	/// <summary>
	/// エフェクト列挙で再生
	/// </summary>
	/// <param name="i_Pos"></param>
	/// <param name="i_qRot"></param>
	/// <param name="i_FXID"></param>
	/// <returns></returns>
	public bool PlayCommonFX( int i_FXID, Vector3 i_Pos, Quaternion i_qRot)
	{
		GameObject elem = this.PlayCommonFX( null, i_FXID, i_Pos, i_qRot );
		return ( elem != null ) ? true : false;
	}
}
