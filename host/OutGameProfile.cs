// The table's rankings: my page's player ranking (with the pop-up page that a ranked player's button opens) and
// home's rank ranking window; what their code needs beyond the blank rule.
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
			// my page's ranking frame, hidden until its button opens it: the list and the top three's emblems
			Scene("mypage", null, roots =>
			{
				var page = roots[1].GetComponent<CUI_MyPage>();
				var ranking = Frame<PlayerRanking>(page, "playerRanking", "PlayerRanking");
				ranking.gameObject.SetActive(false);
				Blanks.Set(ranking, "m_RankingContoroller", Blanks.Add<PlayerRankingScrollController>(ScrollView(ranking.gameObject, "List"), "Content"));
				foreach (string f in new[] { "mRankingEmblem", "mRankingBgEmblem" })
					Blanks.Set(ranking, f, new[] { 1, 2, 3 }.Select(i => Blanks.Add<Image>(ranking.gameObject, f.Substring(1) + i)).ToArray());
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
