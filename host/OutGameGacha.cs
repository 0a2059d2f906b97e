// The gacha scene's lottery panel (GachaMainPanel) on the canvas whose CGacha_Execute draws: its banner row that each
// banner copies in a scroll that its arrows move, its single, multi and info buttons; the draw's skip, one-more and
// return buttons and its reward models.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class SceneTable
	{
		[Entries]
		static void OutGameGacha()
		{
			Scene("Gacha_Simple", null, roots =>
			{
				var panel = Blanks.Add<GachaMainPanel>(roots[0], "GachaMainPanel");
				// the banners' scroll, a page a banner, which its arrows move
				var scroll = Blanks.Add<UnityEngine.UI.CustomForcusScrollRect>(panel.gameObject, "Banners");
				scroll.gameObject.AddComponent<GachaArrowButton>();
				PageScroll(panel, scroll, new Vector2(640, 320));
				var markers = Blanks.Add<ForcusScrollMarkerList>(panel.gameObject, "Markers");
				var marker = Blanks.Add<ForcusScrollMarker>(markers.gameObject, "Marker");
				marker.gameObject.SetActive(false);
				Blanks.Set(markers, "BaseItem", marker.gameObject);
				Blanks.Set(panel, "scrollMarkerList", markers);
				var banner = Blanks.Add<GachaBannerNode>(panel.gameObject, "BannerItem");
				banner.gameObject.SetActive(false);
				Blanks.Set(panel, "baseItem", banner.gameObject);
				foreach (var (field, method) in new[] { ("SingleGachaButton", "OnClickSingleGachaButton"), ("MultiGachaButton", "OnClickMultiGachaButton") })
				{
					var button = Blanks.Add<GachaButton>(panel.gameObject, field);
					Blanks.Set(panel, field, button);
					Blanks.Set(button, "SingleGachaButton", Wire(Blanks.Add<TemplateButtonController>(button.gameObject, "Button"), method));
				}
				Wire(panel.gameObject, "InfoButton", "OnClickInfoButton");
				// the draw's skip, and the result's one-more and return buttons (shown by the draw)
				var execute = roots[0].GetComponent<CGacha_Execute>();
				var result = Blanks.Child(roots[0], "ResultButtons").gameObject;
				Blanks.Set(execute, "m_ButtonRoot", result);
				Blanks.Set(execute, "m_OnemoreButton", Wire(result, "OnemoreButton", "OnOneMore"));
				Wire(result, "ReturnButton", "OnBack");
				result.SetActive(false);
				Blanks.Set(execute, "m_SkipButton", Wire(roots[0], "SkipButton", "OnSkip"));
			});
			// the reward's model nodes sit under one node that the controller shows and hides
			Blanks.Shape<MeshGatchaRewardController>(c =>
			{
				foreach (string f in new[] { "baseMeshNode", "top", "bot", "fullSet", "topFemale", "botFemale", "fullSetFemale", "accessaryHolder" })
				{
					var type = Blanks.Field(typeof(MeshGatchaRewardController), f).FieldType;
					var node = Blanks.Child(c.gameObject, "Model/" + f, false);
					Blanks.Set(c, f, type == typeof(Transform) ? node : node.GetComponent(type) ?? node.gameObject.AddComponent(type));
				}
			});
		}
	}
}
