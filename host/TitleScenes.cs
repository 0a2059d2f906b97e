// The table's entries for Title: what sits under what, where the code shows a root and expects its children to follow.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class SceneTable
	{
		[Entries]
		static void TitleEntries()
		{
			// the logo under its root; the title images and both buttons under the title root, which shows after the logo
			Scene("Title", null, roots =>
			{
				var title = roots[0].GetComponent<CGameInfo_Title>();
				GameObject go = title.gameObject, logo = Blanks.Child(go, "LogoRoot").gameObject, root = Blanks.Child(go, "TitleRoot").gameObject;
				Blanks.Set(title, "m_LogoRoot", logo);
				Blanks.Set(title, "m_LogoBg", Blanks.Add<Image>(logo, "LogoBg"));
				Blanks.Set(title, "m_LogoDonuts", Blanks.Child(logo, "LogoDonuts").gameObject);
				Blanks.Set(title, "m_TitleRoot", root);
				Blanks.Set(title, "m_TitleImage", Blanks.Child(root, "TitleImage").gameObject);
				Blanks.Set(title, "m_TitleImage2", Blanks.Child(root, "TitleImage2").gameObject);
				Blanks.Set(title, "mStartButton", Blanks.Add<Button>(root, "StartButton"));
				Blanks.Set(title, "m_DataConvertInputButton", Blanks.Add<Button>(root, "DataConvertInputButton"));
			});
		}
	}
}
