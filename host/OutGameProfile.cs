// The table's my page (its name window, histories and player ranking, with the pop-up page that a ranked player's
// button opens) and home's rank ranking window; what their code needs beyond the blank rule.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class SceneTable
	{
		[Entries]
		static void OutGameProfile()
		{
			// another player's page, over the screen that asked for it
			Prefab("Prefabs/UI/OutGame/MyPage_CranPop", new[] { "CUI_MyPage" });
			// my page, with the funds panel at the top: the name window, whose OK is the decide button (enabled only for a
			// new, not empty name) and which holds the name field; each history's texts in its own tab's column; the ranking
			// frame, hidden until its button opens it: the list, whose rows open their player's page, and the top three's
			// emblems, which open theirs
			Scene("mypage", new[] { "CGameInfo_Mypage", "CUI_MyPage", "CUIFundagePanel" }, roots =>
			{
				var page = roots[1].GetComponent<CUI_MyPage>();
				var window = Blanks.Add<CUICmnMessageWin>(roots[1], "NameEdit");
				window.gameObject.SetActive(false);
				Blanks.Set(page, "m_NameEditParent", window);
				var ok = Blanks.Add<TemplateButtonController>(window.gameObject, "ButtonSetB/OkButton");
				Blanks.Set(window, "m_ButtonSetB_OkButton", ok);
				Blanks.Set(page, "NameEditDecideButton", ok);
				var name = Blanks.Add<InputField>(window.gameObject, "NameInputField");
				name.placeholder = Blanks.Add<Text>(name.gameObject, "Placeholder");
				Blanks.Set(page, "m_NameInputField", name);
				foreach (string kind in new[] { "story", "multi" })
				{
					var column = Blanks.Child(roots[1], kind + "Colum").gameObject;
					Blanks.Set(page, kind + "Colum", column);
					var texts = new MyapegeTextList();
					foreach (var f in typeof(MyapegeTextList).GetFields())
						if (f.FieldType == typeof(Text)) f.SetValue(texts, Blanks.Add<Text>(column, f.Name));
					Blanks.Set(page, kind + "History", texts);
				}
				var ranking = Frame<PlayerRanking>(page, "playerRanking", "PlayerRanking");
				ranking.gameObject.SetActive(false);
				Blanks.Set(ranking, "m_RankingContoroller", RowList<PlayerRankingScrollController, PlayerRankingScrollNode>(ranking.gameObject, null, row =>
				{
					Blanks.Set(row, "playerRanking", ranking);
					Wire(row.gameObject, "InfoButton", "OpenplayerInfoWindow");
				}));
				foreach (string f in new[] { "mRankingEmblem", "mRankingBgEmblem" })
					Blanks.Set(ranking, f, new[] { 1, 2, 3 }.Select(i => Blanks.Add<Image>(ranking.gameObject, f.Substring(1) + i)).ToArray());
				for (int i = 1; i <= 3; i++) Wire(Blanks.Add<Button>(ranking.gameObject, "RankingEmblem" + i), "Rank" + i + "InfoOpen");
			});
			// home's rank ranking window (hidden until opened): its tabs and buttons call the manager, and the
			// icons of the ranks 0 to 8 that it shows
			Scene("home", null, roots =>
			{
				Blanks.Add<IconPool>(roots[1], "IconPool");
				var manager = Blanks.Add<RankRankingManager>(roots[1], "RankRanking");
				Blanks.Set(manager, "isInHomeScene", true);
				Blanks.Set(roots[2].GetComponent<HomeSceneManager>(), "rankRankingWindowManager", manager);
				var window = Blanks.Add<RankRankingWindow>(manager.gameObject, "Window");
				window.gameObject.SetActive(false);
				Blanks.Set(manager, "rankRankingWindow", window);
				Blanks.Set(window, "windowTransform", window.transform);
				Blanks.Set(window, "windowCanvasGroup", window.gameObject.AddComponent<CanvasGroup>());
				Blanks.Set(window, "selfRankingTab", Tab(window, "SelfTab", manager.OnClickSelfTab));
				Blanks.Set(window, "top10RankingTab", Tab(window, "Top10Tab", manager.OnClickTop10Tab));
				foreach (var (f, click) in new (string, UnityEngine.Events.UnityAction)[] { ("sRankRankingButton", manager.OnClickSRankRankingButton),
					("selfRankingButton", manager.OnClickSelfRankingButton), ("aboutRankingButton", manager.OnClickAboutRankingButton) })
				{
					var b = Blanks.Add<TemplateButtonController>(window.gameObject, f);
					b.onClick.AddListener(click);
					Blanks.Set(window, f, b);
				}
				var close = Blanks.Add<Button>(window.gameObject, "CloseButton");
				close.onClick.AddListener(manager.OnClickCloseButton);
				Blanks.Set(window, "closeButton", close);
			});
		}

		static Toggle Tab(Component parent, string name, UnityEngine.Events.UnityAction click)
		{
			var tab = Blanks.Add<Toggle>(parent.gameObject, name);
			tab.onValueChanged.AddListener(_ => click());
			return tab;
		}
	}
}
