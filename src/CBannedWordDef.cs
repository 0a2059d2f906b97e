using System;
using System.Collections.Generic;

/// <summary>
/// 使用禁止文字定義.
/// </summary>	
[System.Serializable]
public class CBannedWordDef : IBannedWordDef
{
	[Serializable]
	public class _String
	{
		/// <summary>
		/// 使用禁止文字列.
		/// </summary>
		public string word;

        /// <summary>
        /// インスタンス化.
        /// </summary>
        public _String()
        {
            word = string.Empty;
        }
	}	

	/// <summary>
	/// 使用禁止文字リスト.
	/// </summary>
	public List<_String> wordList;

	/// <summary>
	/// 使用禁止文字数.
	/// </summary>
	public int BannedWordCount { get { return wordList.Count; } }

	/// <summary>
	/// 使用禁止文字取得.
	/// </summary>
	/// <param name="indx"> Index. </param>
	public string GetBannedWord(int indx)
	{
        // Out-of-range indexes return null instead of throwing.
        if (indx < 0 || wordList.Count <= indx)
        {
            return null;
        }
		
		return wordList[indx].word;
	}
}
