using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 押すとシーンを切り替えるボタン (subclasses add work before the change)
/// </summary>
public class ChangeSceneButton : MonoBehaviour, IPointerClickHandler
{
	[SerializeField] protected string targetScene;

	private bool m_bChanging = false;

	public void OnPointerClick( PointerEventData eve )
	{
		if( m_bChanging ) return;
		m_bChanging = true;
		StartCoroutine( changeSceneCoroutine() );
	}

	/// <summary>
	/// Fades out, then loads targetScene.
	/// </summary>
	protected virtual IEnumerator changeSceneCoroutine()
	{
		yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeOut( EScreenFadeType.NowLoading );
		UnityEngine.SceneManagement.SceneManager.LoadScene( targetScene );
	}
}
