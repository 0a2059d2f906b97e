/*
 * Opens the character-upgrade selection window, plays its intro animation and fills the child
 * scroll controller with one row per saved character.
 */
using System.Collections.Generic;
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
		// the player's characters fill the list's rows
		var dataList = new List<CUICharacterUpgradeScrollData>();
		CMonoSingleton<CSaveDataManager>.Instance.UserData.ForEachCharacterData( data => { dataList.Add( new CUICharacterUpgradeScrollData( data ) ); return true; } );
		// The first scroll controller found under this object receives the list.
		GetComponentInChildren<CUICharacterUpgradeScrollController>().SetDataList( dataList );
	}
}
