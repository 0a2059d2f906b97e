/*
 * Debug panel that, on start, shows two buttons that each send a PBDebug request through the
 * shared CWebSocketManager instance, then opens the story-unlock panel with a message template.
 * The story button sets Story only. The stamina button sets Stamina, and its reply callback calls
 * CUIFundagePanel.instance.ServerSync(). The story reply callback does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

using Pb;

using WebSocketSharp;

public class CDebugStorySelect : MonoBehaviour
{
	[SerializeField]
	private Button AllClearButton;

	[SerializeField]
	private Button StaminaRecover;

    // Story解放演出
    [SerializeField]
    private StoryUnlockPanel storyUnlockPanel;

	private void Start()
	{
		AllClearButton.gameObject.SetActive(false);
		StaminaRecover.gameObject.SetActive(false);

		AllClearButton.gameObject.SetActive(true);
		AllClearButton.onClick.AddListener(() =>
		{
			var msg = new PBDebug();
			msg.Gold = 0;
			msg.Medal = 0;

			msg.Material = false;
			msg.Story = true;

			CMonoSingleton<CWebSocketManager>.Instance.Send(msg, this, (result, pbRespObj) =>
			{
				return;
			});
		});

		StaminaRecover.gameObject.SetActive(true);
		StaminaRecover.onClick.AddListener(() =>
		{
			var msg = new PBDebug();
			msg.Gold = 0;
			msg.Medal = 0;

			msg.Material = false;
			msg.Story = false;
			msg.Stamina = true;

			CMonoSingleton<CWebSocketManager>.Instance.Send(msg, this, (result, pbRespObj) =>
			{
				CUIFundagePanel.instance.ServerSync();
				return;
			});
		});

        // Story解除演出を開く
        storyUnlockPanel.Open("新しいストーリー『{0}』が解放されました。");
    }
}
