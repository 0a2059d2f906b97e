using System.Collections;
using System.Collections.Generic;
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

//=========================================================================================
/// <summary>
/// [ Unity 標準のAudio 及び CRIWAREの音源が使えるAudioSource 相当 ] をMonoSingletonの使い方をしつつ実現する機能
/// </summary>
//=========================================================================================
public class CAdxAudioController : CMonoBehaviour
{
	//-----------------------------------------------------------------------------------------
	// DATA
	//-----------------------------------------------------------------------------------------
	// 相当するAudioClipのデータ
	[System.Serializable]
	public class CAdxCueIdData
	{
		public string Name;
		public int CueId;
	}
	[SerializeField]
	private List<CAdxCueIdData> m_CueIdDataList;


	//-----------------------------------------------------------------------------------------
	// VARIABLE
	//-----------------------------------------------------------------------------------------
	[SerializeField]
	private bool			m_IsStatic;
	[SerializeField]
	private int				m_MaxSlotCount				= 1;				// 最大音再生数

	[SerializeField]
	private float			m_BaseVolume				= 1f;				// 基本の再生音量

	CAdxSourceWrapper[] m_atomSources;
	//-----------------------------------------------------------------------------------------
	// PROPERTY
	//-----------------------------------------------------------------------------------------

	public int MaxSlotCount { get { return m_MaxSlotCount; } }

	public int GetCueId(string i_Name)
	{
		foreach(CAdxCueIdData adxCueIdData in m_CueIdDataList)
		{
			if(adxCueIdData.Name == i_Name)
			{
				CMonoSingleton<CAdxManager>.Instance.DebugLog("GetCueId(" + adxCueIdData.Name + ") == " + adxCueIdData.CueId);
				return adxCueIdData.CueId;
			}
		}
		Debug.LogWarning("GetCueId..." + gameObject.name + "にて、m_CueIdDataListに,[" + i_Name + "] の値が設定されていない為、CueIdが不明です");
		return -1;
	}

	// m_CueIdDataList に指定の CueId が存在するか判定
	public bool HasAudioClipData(int i_CueId, bool i_bNeedAudioClip = false)
	{
		if(null == m_CueIdDataList)
		{
			return false;
		}
		CAdxCueIdData adxCueIdData = GetAdxCueIdData(i_CueId );
		if(null == adxCueIdData)
		{
			return false;
		}
		return true;
	}

	// 空いているスロット番号を取得
	public int GetIdleSlot()
	{
		//再生中のスロットを調べます
		if (m_atomSources == null)
		{
			return (-1);
		}

		//再生されていないものを探しだす
		for (int slot = 0; slot < m_atomSources.Length; slot++)
		{
			//再生されてなければ
			//再生数ではない
			if (m_atomSources[slot].isPlaying == false)
			{
				return slot;
			}
		}

		//最大再生数になっているようです
		return -1;
	}

	// 空いているスロット or 一番再生されているのが古いスロット番号を取得
	public int GetIdleOrPlayedOldestSlot()
	{
		//再生中のスロットを調べます
		if (m_atomSources == null)
		{
			return (-1);
		}

		float timeState	= -1;	//長さ（最後が強い）
		int	  idxState	= -1;	//添え字

		//いずれかが再生順位が高い
		for (int slot = 0; slot < m_atomSources.Length; slot++)
		{
			var atomSource = m_atomSources[slot];

			//再生されてなければ
			//再生数ではない
			if (atomSource.isPlaying == false)
			{
				return slot;
			}

			//時間の長さがいずれかよりも長いならば
			//添え字を挿し替え
			if(timeState < atomSource.time)
			{
				timeState = atomSource.time;
				idxState  = slot;
			}
		}

		//一番 long 再生していた添え字を返す
		return idxState;
	}

	// 指定 Index のスロットを取得
	CAdxSourceWrapper GetAtomSourceWrapper(int i_Slot)
	{
		if(null == m_atomSources)
		{
			return null;
		}
		if(i_Slot < 0 || m_atomSources.Length <= i_Slot)
		{
			return null;
		}
		CMonoSingleton<CAdxManager>.Instance.DebugLog("GetAtomSourceWrapper.m_atomSources[" + i_Slot + "]");
		return m_atomSources[i_Slot];
	}

	// m_CueIdDataList から CueId を取得
	CAdxCueIdData GetAdxCueIdData(int i_CueId)
	{
		if(null == m_CueIdDataList)
		{
			return null;
		}
		foreach(CAdxCueIdData adxCueIdData in m_CueIdDataList)
		{
			if(adxCueIdData.CueId == i_CueId)
			{
				return adxCueIdData;
			}
		}
		return null;
	}

	// 指定 CueId を再生
	// 戻り値 : 再生中のスロット、空き、またはロングが無い場合は-1
	public int Play(int i_CueId, float i_Vol = 1f, bool i_Use3dPositioning = true)
	{
		// 空いているスロットを取得
		// ※空いていない場合は、一番先に再生された音を強制停止して 取得される
		int slot = GetIdleOrPlayedOldestSlot();

		// 再生
		return PlaySlot(slot, i_CueId, i_Vol, i_Use3dPositioning);
	}

	// 指定 CueId を再生(キー名指定)
	// 戻り値 : 再生中のスロット、空き、またはロングが無い場合は-1
	public int Play(string i_KeyName, float i_Vol = 1f, bool i_Use3dPositioning = true)
	{
		return Play(GetCueId(i_KeyName), i_Vol, i_Use3dPositioning);
	}

	/// <summary>
	/// 指定 Index のスロット、且つ、 CueId を再生
	/// </summary>
	/// <param name="i_Slot">DefaultSlot = 0</param>
	/// <param name="i_CueId">音源CueID</param>
	/// <param name="i_Vol"></param>
	/// <param name="i_Use3dPositioning"></param>
	/// <returns>戻り値 : 再生中のスロット、空き、またはロングが無い場合は-1</returns>
	public int PlaySlot(int i_Slot, int i_CueId, float i_Vol = 1f, bool i_Use3dPositioning = true )
	{
		//実体がCriWareに登録されているか調べます
		if (CMonoSingleton<CAdxManager>.Instance.IsEffectiveCueId(i_CueId) == false)
		{
			//有効な音源ではありません
			return -1;
		}

		CAdxSourceWrapper atomSourceWrapper = GetAtomSourceWrapper(i_Slot);
		if(null == atomSourceWrapper)
		{
			Debug.LogWarning("Invalid audio slot. Slot=" + i_Slot);
			return -1;
		}

		// CueId の Cue シートを指定
		int Sheet = CMonoSingleton<CAdxManager>.Instance.GetSheetType(i_CueId);
		atomSourceWrapper.cueSheet = CMonoSingleton<CAdxManager>.Instance.GetDefineCueSheetName(Sheet, true);

		atomSourceWrapper.volume = Mathf.Clamp01(i_Vol * m_BaseVolume);
		atomSourceWrapper.PlayId(CMonoSingleton<CAdxManager>.Instance.CueId_(i_CueId), i_Use3dPositioning);

		return i_Slot;
	}

	// 指定 Index のスロットが動作中かどうか
	public bool IsSlotPlaying(int i_Slot)
	{
		// 指定インデックスの CriAtomSource を取得
		CAdxSourceWrapper atomSourceWrapper = GetAtomSourceWrapper(i_Slot);
		if(null == atomSourceWrapper)
		{
			return false;
		}
		return  atomSourceWrapper.isPlaying;
	}

	// CueId が未指定ならば全てのスロット、
	// 指定ならば再生中の CUEID の判定をする
	public bool IsPlaying(int i_CueId = -1)
	{
		if(null == m_atomSources)
		{
			return false;
		}

		//内部Cue番号に変換を行う
		//内部Indexも変換を行う
		int work_CueId	= CMonoSingleton<CAdxManager>.Instance.CueId_(i_CueId);

		foreach(var atomSourceWrapper in m_atomSources)
		{
			//もしも 引数で -1 が指定されているならば
			//作業用に保存していたCue番号を使用する
			//ループの中で値を振りなおす
			if(i_CueId == -1)
			{
				work_CueId = atomSourceWrapper.playCueId;
			}

			//再生状態を調べる
			if(atomSourceWrapper.isPlaying == true)
			{
				//再生中のCue番号も調べる
				if(atomSourceWrapper.playCueId == work_CueId)
				{
					//再生中である
					return true;
				}
			}
		}
		return false;
	}

	// 指定 CueId を停止
	public void StopSlot(int i_Slot)
	{
		CAdxSourceWrapper atomSourceWrapper = GetAtomSourceWrapper(i_Slot);
		if(null == atomSourceWrapper)
		{
			Debug.LogWarning("Invalid audio slot. Slot=" + i_Slot);
			return;
		}

		if(atomSourceWrapper.isPlaying)
		{
			atomSourceWrapper.Stop();
		}
	}

	public void Stop()
	{
		//AtomSourceを確認して再生中のもをすべて止める
		if(null == m_atomSources)
		{
			return;
		}
		foreach(var atomSourceWrapper in m_atomSources)
		{
			if(atomSourceWrapper.isPlaying)
			{
				atomSourceWrapper.Stop();
			}
		}
	}

	// 位置と音量を指定して、一発ワンショットの音源を他のチャンネルを利用せず直で再生
	// 戻り値： 再生した CAdxSourceWrapper を返却 / ないなら null
	public CAdxSourceWrapper PlayAtPoint(Vector3 i_vPos, int i_CueId, float i_Vol = 1f)
	{
		//実体がCriWareに登録されているか調べます
		if (CMonoSingleton<CAdxManager>.Instance.IsEffectiveCueId(i_CueId) == false)
		{
			//有効な音源ではありません
			return null;
		}
		if(null == m_atomSources)
		{
			return null;
		}

		//新しく空いたスロットを動的に生成し
		GameObject goSound = new GameObject("Sound(" + i_CueId + ")");
		goSound.transform.position = i_vPos;

		//CRIWAREのコンポーネントを登録して
		CAdxSourceWrapper atomSourceWrapper = goSound.AddComponent<CAdxSourceWrapper>();

		//各々の装置でアタッチされているflagを付けます
		CAdxPlayEndChecker adxEndChecker = goSound.AddComponent<CAdxPlayEndChecker>();
		adxEndChecker.Init(i_CueId, atomSourceWrapper, gameObject.transform, true, null, null);

		// CueId の Cue シートを指定
		int Sheet = CMonoSingleton<CAdxManager>.Instance.GetSheetType(i_CueId);
		atomSourceWrapper.cueSheet = CMonoSingleton<CAdxManager>.Instance.GetDefineCueSheetName(Sheet, true);

		atomSourceWrapper.volume = Mathf.Clamp01(i_Vol * m_BaseVolume);
		atomSourceWrapper.PlayId(CMonoSingleton<CAdxManager>.Instance.CueId_(i_CueId), true);

		//終了をカウントで見るのではなく
		//CRIWAREの機能でPlayEndで消す

		return atomSourceWrapper;
	}

	// NetworkView 持ってることが大前提。基本は継承クラスのメインオブジェクトの NetworkView を使うと思うが。
	// 戻り値 : ないなら false
	public bool Play(ENetTargets i_eNetTargets, int i_CueId, float i_Vol = 1f)
	{
		int slot = GetIdleOrPlayedOldestSlot();
		return Play(i_eNetTargets, slot, i_CueId, i_Vol);
	}

	// NetworkView 持ってることが大前提。基本は継承クラスのメインオブジェクトの NetworkView を使うと思うが。
	// 戻り値 : ないなら false
	public bool Play(ENetTargets i_eNetTargets, int i_Slot, int i_CueId, float i_Vol = 1f)
	{
		if (null == GetAtomSourceWrapper(i_Slot))
		{
			return false;
		}
		if (CNetworkManager.IsLocalTarget(i_eNetTargets))
		{
			PlaySlot(i_Slot, i_CueId, i_Vol);
		}
		if (null != NetworkView)
		{
			if(ENetTargets.Local != i_eNetTargets)
			{
				NetworkView.RPC("RPC_PlayAudioClip", i_eNetTargets,
					true, i_Slot, i_CueId, i_Vol
					);
			}
		}
		return true;
	}
	[PunRPC]
	[RPC]
	protected void RPC_PlayAudioClip(int i_Slot, int i_CueId, float i_Vol)
	{
		int slot;
		// 空きスロット
		if (i_Slot < 0)
		{
			slot = GetIdleOrPlayedOldestSlot();
		}
		// 指定スロット
		else
		{
			slot = i_Slot;
		}
		PlaySlot(slot, i_CueId, i_Vol);
	}

	// NetworkView 持ってることが大前提。基本は継承クラスのメインオブジェクトの NetworkView を使うと思うが。
	public void Stop(ENetTargets i_eNetTargets, int i_Slot)
	{
		if (CNetworkManager.IsLocalTarget(i_eNetTargets))
		{
			RPC_StopAudioClip(i_Slot);
		}
		if (null != NetworkView)
		{
			if(ENetTargets.Local != i_eNetTargets)
			{
				NetworkView.RPC("RPC_StopAudioClip", i_eNetTargets,
					true, i_Slot
					);
			}
		}
	}
	[PunRPC]
	[RPC]
	protected void RPC_StopAudioClip(int i_Slot)
	{
		if (i_Slot < 0)
		{
			Stop();
		}
		else
		{
			StopSlot(i_Slot);
		}
	}

	// NetworkView 持ってることが大前提。基本は継承クラスのメインオブジェクトの NetworkView を使うと思うが。
	public bool PlayAtPoint(ENetTargets i_eNetTargets, Vector3 i_vPos, int i_CueId, float i_Vol = 1f)
	{
		if (CNetworkManager.IsLocalTarget(i_eNetTargets))
		{
			PlayAtPoint(i_vPos, i_CueId, i_Vol);
		}
		if (null != NetworkView)
		{
			if(ENetTargets.Local != i_eNetTargets)
			{
				NetworkView.RPC("RPC_PlayAudioClipAtPoint", i_eNetTargets,
					true, i_vPos, i_CueId, i_Vol
					);
			}
		}
		return true;
	}
	[PunRPC]
	[RPC]
	protected void RPC_PlayAudioClipAtPoint(Vector3 i_vPos, int i_CueId, float i_Vol)
	{
		PlayAtPoint(i_vPos, i_CueId, i_Vol);
	}

	//-----------------------------------------------------------------------------------------
	// EVENT
	//-----------------------------------------------------------------------------------------
	// 起動時
	protected override void Awake()
	{
		base.Awake();

		// 静的な構成物ならコロコロ位置が変わらない
		//ステージ上だと回転しているマップ上にあるとみなしてStaticフラグを立てる
		if (null != GetComponentInParent<CFieldObject>())
		{
			m_IsStatic = true;
		}

		// プロパティ補正
		if(m_MaxSlotCount <= 0)
		{
			m_MaxSlotCount = 1;
		}

		//再生スロットを動的に生成する
		m_atomSources = new CAdxSourceWrapper[m_MaxSlotCount];

		//配列に入れる
		for (int slot = 0; slot < m_atomSources.Length; slot++)
		{
			//動的に登録する
			//コンポーネントを登録して
			m_atomSources[slot] = gameObject.AddComponent<CAdxSourceWrapper>();
		}



		StartCoroutine(WaitThenRefreshPosition());
	}


	IEnumerator WaitThenRefreshPosition()
	{
		//1フレーム待った後で
		yield return new WaitForEndOfFrame();

		RefresCriAtomSourcePosition();
	}

	// 初期化
	protected virtual void Start()
	{
	}

	// 更新
	protected virtual void Update()
	{
	}

	void RefresCriAtomSourcePosition()
	{
		for (int slot = 0; slot < m_atomSources.Length; slot++)
		{
			m_atomSources[slot].RefreshPosition();
		}
	}

	//更新終了時
	void LateUpdate()
	{
		if(!m_IsStatic)
		{
			RefresCriAtomSourcePosition();
		}
	}

	//-----------------------------------------------------------------------------------------
	// PRIVATE METHOD
	//-----------------------------------------------------------------------------------------
}
