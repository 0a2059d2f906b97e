using UnityEngine;

/// <summary>
/// 画像などの読み込み元
/// </summary>
public class CResourceSource
{
	/// <summary>
	/// Loads through the resource manager and keeps the progress of the last load (0-1).
	/// </summary>
	public class LoadProgressObserver : MonoBehaviour
	{
		public float Progress { get; private set; }

		public T Load<T>( string i_Path ) where T : Object
		{
			Progress = 0.0f;
			T obj = CMonoSingleton<CResourceManager>.Instance.Load<T>( i_Path );
			Progress = 1.0f;
			return obj;
		}
	}
}
