/*
 * Holds the scene open after the static canvas fades in, until GotoNextScene supplies a target.
 * Title loads the scene named "title"; None or any other value makes SetupNextLoadScene return
 * null.
 */
using System.Collections;
using System.Collections.Generic;

public class CGameInfo_DataConvert_Input : AGameInfoOutGame{
	public enum ENextScene{
		None,
		Title,
	}

	protected override IEnumerator MatchInProgressCoroutine(){
		yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeIn();
		// Reset after the fade, so a GotoNextScene call made during the fade-in is discarded.
		m_nextScene = ENextScene.None;
		
		while( m_nextScene == ENextScene.None ){
			yield return null;
		}
	}
	public void GotoNextScene(ENextScene nextScene){
		m_nextScene = nextScene;
	}

	ENextScene m_nextScene;
	protected override List<string> SetupNextLoadScene(){
		switch(m_nextScene){
		case ENextScene.Title:{
			var scenes = new List<string>( 1 );
			scenes.Add( "title" );
			return scenes;
		}}
		return null;
	}
}
