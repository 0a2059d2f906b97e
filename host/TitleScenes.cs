// The table's entries for Title, Login and Prologue: what sits under what, where the code shows or hides a parent and expects its
// children to follow.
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
			// the name window under a hidden parent of its own, which CUILogin shows (and hides while the error shows); the name
			// field in the window
			Scene("Login", null, roots =>
			{
				var hud = roots[1].GetComponent<CUILogin>();
				var input = Blanks.Add<CUICmnMessageWin>(hud.gameObject, "InputRoot/CmnWndInput");
				Blanks.Set(hud, "m_CmnWndInput", input);
				Blanks.Set(hud, "m_InputField", Blanks.Add<InputField>(input.gameObject, "InputField"));
				input.transform.parent.gameObject.SetActive(false);
			});
			// the tap to start after the prologue's download: a button that skips to the tutorial
			Scene("Prologue", null, roots =>
			{
				var prologue = roots[0].GetComponent<CGameInfo_Prologue>();
				var tap = Blanks.Add<Button>(prologue.gameObject, "TapStart");
				tap.onClick.AddListener(prologue.OnSkipButtonClick);
				Blanks.Set(prologue, "TapStart", tap.gameObject);
			});
		}
	}
}
