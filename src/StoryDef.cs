using System;
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObject/StoryDef", fileName = "StoryDef")]
public class CSO_StoryDef : ScriptableObject
{
	public CStoryDef m_Def;
}

/// <summary>
/// <para>ページ設定</para>
/// </summary>
[System.Serializable]
public class CStoryPageSettings
{
	[System.Serializable]
	public class CPageSetting
	{
		[System.Serializable]
		public class CPageInfo
		{
			public string MainTitle;
			public string SubTitle;
			public string ImageResPath;

			public int CharacterId;
			public int PageId;
		}
		public EStoryType StoryType;
		public CPageInfo[] PageInfos;
	}
	public CPageSetting[] PageSettings;
}
