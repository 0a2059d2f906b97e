// The table's common prefabs (the static canvas, its message windows, the login bonus window) and the shape of a
// message window wherever the blank rule makes one.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class SceneTable
	{
		[Entries]
		static void CommonPrefabs()
		{
			// a canvas above the scenes', whose fade layers cover the screen while they show (hidden until a fade)
			Prefab("Prefabs/Base/StaticCanvas", new[] { "CUIStaticCanvas" }, root =>
			{
				root.AddComponent<Canvas>().sortingOrder = 100;
				var canvas = root.GetComponent<CUIStaticCanvas>();
				Blanks.Set(canvas, "m_blackLayer", Cover(root, "blackLayer"));
				Blanks.Set(canvas, "m_NowLoadingCanvasGroup", Cover(root, "NowLoadingCanvasGroup"));
				// the gold list opens itself (OpenList); its close button closes it
				var gold = Blanks.Add<ShopGoldListPanel>(root, "GoldPanel");
				Wire(gold.gameObject, "CloseButton", "CloseList");
				gold.gameObject.SetActive(false);
				Blanks.Set(canvas, "GoldPanel", gold);
			});
			foreach (string win in new[] { "Prefabs/UI/Common/CmnMessageWinNew", "Prefabs/UI/Common/CmnRetryWindow", "Prefabs/UI/Common/MaintenanceWin" })
				Prefab(win, new[] { "CUICmnMessageWin" });
			// the day column that InitUIColum copies 31 times; the OK button that closes the window
			Prefab("Prefabs/UI/OutGame/LoginBonusWindow", new[] { "LoginBonusManager" }, root =>
			{
				Blanks.Set(root.GetComponent<LoginBonusManager>(), "BaseColum", Blanks.Add<LoginBonusItemColum>(root, "BaseColum").gameObject);
				Wire(root, "OkButton", "CloseWindow");
			});
			Blanks.Shape<AUIMessageWin>(MessageLines);
			Blanks.Shape<CUICmnMessageWin>(ButtonSets);
		}

		// a layer stretched over the whole canvas, with its image
		static CanvasGroup Cover(GameObject root, string name)
		{
			var image = Blanks.Add<Image>(root, name);
			var rt = (RectTransform)image.transform;
			rt.anchorMin = Vector2.zero; rt.anchorMax = Vector2.one; rt.sizeDelta = Vector2.zero;
			image.gameObject.SetActive(false);
			return image.gameObject.AddComponent<CanvasGroup>();
		}

		// a message window's lines of text, each under its own parent (SetMessageTextActive may hide the parent)
		static void MessageLines(AUIMessageWin w)
		{
			Blanks.SetIfNull(w, "m_aMessageTexts", new[] { Blanks.Add<Text>(w.gameObject, "Message0/Text"), Blanks.Add<Text>(w.gameObject, "Message1/Text"), Blanks.Add<Text>(w.gameObject, "Message2/Text") });
		}

		// the button sets, each button under the root that ButtonSet shows
		static void ButtonSets(CUICmnMessageWin w)
		{
			GameObject go = w.gameObject;
			Blanks.SetIfNull(w, "m_ButtonSetA_Root", Blanks.Child(go, "ButtonSetA").gameObject);
			Blanks.SetIfNull(w, "m_ButtonSetA_OkButton", Blanks.Add<Button>(go, "ButtonSetA/OkButton"));
			Blanks.SetIfNull(w, "m_ButtonSetB_Root", Blanks.Child(go, "ButtonSetB").gameObject);
			Blanks.SetIfNull(w, "m_ButtonSetB_OkButton", Blanks.Add<Button>(go, "ButtonSetB/OkButton"));
			Blanks.SetIfNull(w, "m_ButtonSetB_CancelButton", Blanks.Add<Button>(go, "ButtonSetB/CancelButton"));
			Blanks.SetIfNull(w, "m_ButtonSetC_Root", Blanks.Child(go, "ButtonSetC").gameObject);
		}
	}
}
