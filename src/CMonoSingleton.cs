/*
 * Awake and the Instance getter can both claim the slot, and m_bInitialized makes OnInitialize run
 * once whichever comes first. AddComponent inside the getter already runs Awake, so the getter's
 * own Initialize call returns early.
 */
using UnityEngine;

// MonoBehaviourのシングルトン基底
// Instanceはシーン上のものを探し、無ければ作る。常駐オブジェクトはシーンを跨いで残る。
public abstract class CMonoSingleton<T> : CMonoBehaviour where T : CMonoSingleton<T>
{
	private static T s_Instance = null;
	private bool m_bInitialized = false;

	public static T Instance {
		get {
			if(s_Instance == null) {
				// 終了処理中は作り直さない
				if(s_bAppQuitted) { return null; }
				s_Instance = FindObjectOfType<T>();
				if(s_Instance == null) {
					s_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				s_Instance.Initialize();
			}
			return s_Instance;
		}
	}

	public static bool IsAppQuitted { get { return s_bAppQuitted; } }

	// シーンを跨いで残すかどうか
	protected virtual bool IsResidentGameObject { get { return true; } }

	protected override void Awake()
	{
		base.Awake();
		// The first instance to wake claims the slot; a later duplicate destroys only its
		// component, not its GameObject, and never initializes.
		if(s_Instance == null) {
			s_Instance = (T)this;
		} else if(s_Instance != this) {
			// 二つ目は破棄
			Destroy(this);
			return;
		}
		Initialize();
	}

	private void Initialize()
	{
		if(m_bInitialized) { return; }
		m_bInitialized = true;
		// DontDestroyOnLoad works only on root objects, so a parented singleton lives and dies
		// with its parent.
		if(IsResidentGameObject && transform.parent == null) {
			DontDestroyOnLoad(gameObject);
		}
		OnInitialize();
	}

	protected virtual void OnDestroy()
	{
		if(s_Instance != this) { return; }
		if(m_bInitialized) { OnFinalize(); }
		s_Instance = null;
	}

	protected virtual void OnApplicationQuit()
	{
		s_bAppQuitted = true;
	}

	protected virtual void OnInitialize() {}
	protected virtual void OnFinalize() {}
}
