using UnityEngine;


/// <summary>
/// 인게임 HUD의 애니메이션 실행에 대한 이벤트를 받기 위한 애니메이션 동작 클래스.
/// </summary>
public class CHudAnimBehaviour : StateMachineBehaviour
{
	//////////////////////////////////////////////////////////////////////////
	[SerializeField]
	private string m_StringParam;

	/// <summary>
	/// 애니 상태가 시작될 때 현재 HUD에 알린다.
	/// </summary>
	public override void OnStateEnter(Animator i_Animator, AnimatorStateInfo i_StateInfo, int i_LayerIndex)
	{
		// With no current HUD the event is dropped; no HUD is required for the animation to play.
		if (CUIInGameHud.Current != null)
		{
			CUIInGameHud.Current.OnAnimatorStateEnter(i_Animator, i_StateInfo, i_LayerIndex, m_StringParam);
		}
	}
}
