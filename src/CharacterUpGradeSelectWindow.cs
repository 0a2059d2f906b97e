using UnityEngine;

/// <summary>
/// キャラ強化の対象キャラ選択ウィンドウ
/// </summary>
public class CharacterUpGradeSelectWindow : MonoBehaviour
{
	[SerializeField] private Animator m_Animator = null;

	public void Open()
	{
		gameObject.SetActive( true );
		m_Animator.ValidAction( anim => anim.Play( GameDef.IntroSubSceneAnimationName ) );
	}
}
