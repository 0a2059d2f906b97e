#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

/// <summary>
/// <para>ページ設定</para>
/// </summary>
[CreateAssetMenu(menuName = "ScriptableObject/StoryPageSettings", fileName = "StoryPageSettings")]
public class CSO_StoryPageSettings : ScriptableObject
{
	public CStoryPageSettings m_Def;
}
