using System;
using UnityEngine;

/// <summary>
/// ストーリー進行の補助: the story being played is the one in the game settings
/// </summary>
public static class StoryHelper
{
	/// <summary>
	/// 現在のストーリー (null when no story is set)
	/// </summary>
	public static IStoryDef GetCurrentStage()
	{
		int storyId = CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings.storyId;
		if( storyId == 0 ) return null;
		return CMonoSingleton<CResourceManager>.Instance.DB.GetDef<CStoryDef>( storyId );
	}

	/// <summary>
	/// 次のストーリー (null at the end of the line)
	/// </summary>
	public static IStoryDef GetNextStage()
	{
		CStoryDef current = GetCurrentStage() as CStoryDef;
		return ( current == null ) ? null : current.NextStoryDef;
	}

	/// <summary>
	/// ストーリーを選んで遷移の準備をし、i_Action を呼ぶ (a null story does nothing)
	/// </summary>
	public static void SetStoryAction( IStoryDef i_StoryDef, Action i_Action )
	{
		if( i_StoryDef == null ) return;

		// the story's rule and map, which the scenario's download and the matching room read
		var gameSettings = CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings;
		gameSettings.storyId = i_StoryDef.Id;
		gameSettings.gameRuleId = i_StoryDef.InGameSettings.GameRuleId;
		gameSettings.baseMapIdTeam0 = i_StoryDef.InGameSettings.PlayerMapID;
		CMonoSingleton<CSaveDataManager>.Instance.UserData.SetLastPlayStoryId( i_StoryDef.Id, i_StoryDef.StoryType );

		// the story's own script (none when it names none, so the last story's is not played again)
		CGameInfo_Adventure.SetStoryDef( i_StoryDef );
		CGameInfo_Adventure.SetText( string.IsNullOrEmpty( i_StoryDef.ScriptResPath ) ? null : CMonoSingleton<CResourceManager>.Instance.Load( i_StoryDef.ScriptResPath ) as TextAsset );

		if( i_Action != null ) i_Action();
	}
}
