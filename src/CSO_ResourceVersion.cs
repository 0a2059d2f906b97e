using System.Collections.Generic;
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObject/CSO_ResourceVersion", fileName = "CSO_ResourceVersion")]
public class CSO_ResourceVersion : ScriptableObject
{
	/// <summary>リソースバージョン</summary>
	public int ResourceVerion;

	[System.Serializable]
	public class SoundVersionInfo
	{
		/// <summary>ファイル名</summary>
		public string FileName;

		/// <summary>バージョン</summary>
		public int Version;

		/// <summary>
		/// <para>指定バージョンのファイル名取得</para>
		/// <para>ファイル名_バージョンのフォーマットで返す</para>
		/// </summary>
		public string GetVersionName(int v)
		{
			return FileName + "_" + v.ToString();
		}

		/// <summary>
		/// <para>現在のバージョンのファイル名取得</para>
		/// </summary>
		public string GetNowVersionName()
		{
			return FileName + "_" + Version.ToString();
		}


	}

	/// <summary>
	/// <para>ファイルバージョン情報のリスト</para>
	/// </summary>
	public List<SoundVersionInfo> SoundVersionInfoList;

	/// <summary>
	/// <para>定数からSoundVersionInfoを作成する</para>
	/// <para>ファイル追加時は、ここを更新必須</para>
	/// </summary>
	[ContextMenu("infoAdd")]
	public void SetVersionInfo()
	{
		var list = new List<string>();

		//CueSheetの追加
		foreach( var pair in CSoundDefine.CueSheetInfoList)
		{
			list.Add(pair.Value.m_CueSheetName);
		}

		//キャラボイスの追加
		foreach( var item in System.Enum.GetValues(typeof(ECharacter)) )
		{
			if( (ECharacter)item == ECharacter.Unknown ) { continue; }
			var charaNo = (int)item;
			string filename = string.Format("CharaVoice_{0}", charaNo.ToString("D2"));

			list.Add(filename);
		}


		//ストーリーPageInfoの取得
		CSO_StoryPageSettings psetting = Resources.Load("ScriptableObjects/StoryDef/StoryPageSettings") as CSO_StoryPageSettings;
		StoryPageSettingsData csetting = null;
		//キャラページ設定取得
		foreach( var s in psetting.m_Def.PageSettings)
		{
			if(s.StoryType == EStoryType.Character)
			{
				csetting = new StoryPageSettingsData(s);
			}
		}

		Object[] scenarios = Resources.LoadAll("ScriptableObjects/StoryDef");

		//ストーリーサウンド
		foreach( var s in scenarios)
		{
			var scenario = s as CSO_StoryDef;
			if(scenario == null || scenario.m_Def == null) { continue; }

			var isMain = scenario.m_Def.StoryType == EStoryType.Main;
			var pageno = scenario.m_Def.PageNo;
			var pageindex = scenario.m_Def.PageIndex;

			//メインストーリー
			if(isMain)
			{
				string filename = string.Format("MainScenario_{0}_{1}", pageno.ToString("D2"), pageindex.ToString("D2"));
				list.Add(filename);
			}
			//キャラストーリー
			else
			{
				int cId = csetting.GetCharacterIdFromPageId(pageno);
				if( cId <= 0)
				{
					cId = pageno;
				}

				string filename = string.Format("CharaScenario_{0}_{1}", cId.ToString("D2"), pageindex.ToString("D2"));
				list.Add(filename);
			}
		}

		SoundVersionInfoList = new List<SoundVersionInfo>();
		//バージョン情報作成
		foreach( var item in list)
		{
			SoundVersionInfo info = new SoundVersionInfo();
			info.FileName = item;
			info.Version = 0;

			SoundVersionInfoList.Add(info);
		}
	}
}
