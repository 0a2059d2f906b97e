/*
 * Static text lookup by key from a fixed dictionary, built once when the class is first used.
 */
using System.Collections.Generic;

// ゲーム内の文言
public static class GameData
{
	public static class Common
	{
		private static readonly Dictionary<string, string> s_Texts = new Dictionary<string, string>() {
			{ "COMMON_NO_NAME", "名無し" },
		};

		// 無いキーはキーをそのまま返す
		public static string GetText(string i_Key)
		{
			string text;
			// A null key makes TryGetValue throw rather than return the key.
			return s_Texts.TryGetValue(i_Key, out text) ? text : i_Key;
		}
	}
}
