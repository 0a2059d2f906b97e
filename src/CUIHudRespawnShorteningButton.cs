/*
 * Shows the respawn-shortening dialog, which offers an immediate respawn paid with a ticket or
 * with gold, or a small window when neither can be afforded. Awake wires both buttons to play the
 * buy sound and report a button touch to the in-game HUD control device. Setup decides which
 * option to display and then activates the whole object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CUIHudRespawnShorteningButton : MonoBehaviour {
    public Button TicketButton;
	public Button GoldButton;
	[SerializeField]
	Text MainText;
	[SerializeField]
	Text CurrentText;
	[SerializeField]
	Text CostText;
	[SerializeField]
	Text RespawnNomalText;//リスポーンまでのサイレースムテキスト
    [SerializeField]
	Text NotRespawnText;//リスポーンできない時のテキスト
	[SerializeField]
	GameObject LargeWindow;
	[SerializeField]
	GameObject SmallWindow;

	void Awake()
	{
	    // Each click handler re-reads the control device from CInputManager before using it, so
	    // the value fetched here is replaced on every click.
	    CPlayerControlDevice_InGameHud ctrl_device = CMonoSingleton<CInputManager>.Instance.PlayerControlDevice as CPlayerControlDevice_InGameHud;
		GoldButton.onClick.AddListener(() =>
		{
			ctrl_device = CMonoSingleton<CInputManager>.Instance.PlayerControlDevice as CPlayerControlDevice_InGameHud;
            CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Buy);
            // ValidAction is handed a callback that marks the gold shortening button as touched on
            // the device; the ticket handler below does the same with the ticket button.
            ctrl_device.ValidAction(ctl => {
		        ctl.SetButtonTouch(APlayerControlDevice.EButton.RespawnShorteningGold, true);
		    });
		});
		TicketButton.onClick.AddListener(() =>
		{
			ctrl_device = CMonoSingleton<CInputManager>.Instance.PlayerControlDevice as CPlayerControlDevice_InGameHud;
            CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Buy);
            ctrl_device.ValidAction(ctl => {
		        ctl.SetButtonTouch(APlayerControlDevice.EButton.RespawnShorteningTicket, true);
		    });
		});
	}

	public void Setup(int gold_current,int gold_cost, int tix_current, int tix_cost, string respawn_mes)
	{
		// A non-negative remainder means the player can afford that option; 2 tickets against a
		// cost of 1 leaves 1, so two is true.
		int gold_result = gold_current - gold_cost;
		int ticket_result = tix_current - tix_cost;
		bool one = gold_result >= 0;
		bool two = ticket_result >= 0;
		// Both buttons are hidden first, so only the chosen branch's button ends up active.
		GoldButton.gameObject.SetActive(false);
		TicketButton.gameObject.SetActive(false);
        MainText.gameObject.SetActive(true);
        CurrentText.gameObject.SetActive(true);
		// Tickets take priority, so gold is offered only when the ticket cost cannot be met, even
		// if gold is also affordable.
		if(two)//チケット
        {

            MainText.text = "リスポーンチケットを" + "\n" + "使用して直ちに" + "\n" + "リスポーンができます。"+ "\n" + "チケットを使用しますか？";
            // Shows the tickets owned and the count left after paying; 2 tickets at a cost of 1
            // reads 2 then →1.
            CurrentText.text="所持チケット："+tix_current.ToString()+" 枚"+"\n"+
                             "            →"+(tix_current-tix_cost).ToString()+" 枚";
		    RespawnNomalText.gameObject.SetActive(true);
		    RespawnNomalText.text=respawn_mes;
		    TicketButton.gameObject.SetActive(true);
            LargeWindow.gameObject.SetActive(true);
            SmallWindow.gameObject.SetActive(false);
            gameObject.SetActive(true);
        }
		else if(one)//お金
		{

            MainText.text = "Goldを使用して直ちに"+ "\n" + "リスポーンができます。"+ "\n" +"Goldを使用しますか？";
            CurrentText.text="所持Gold："+gold_current.ToString()+"\n"+
                             "        →"+(gold_current-gold_cost).ToString();
            RespawnNomalText.gameObject.SetActive(true);
		    RespawnNomalText.text=respawn_mes;
		    GoldButton.gameObject.SetActive(true);
			LargeWindow.gameObject.SetActive(true);
            SmallWindow.gameObject.SetActive(false);
			gameObject.SetActive(true);
		}
		else
		{
			// When neither option is affordable, every option widget is hidden and only the small
			// window is shown, with respawn_mes in NotRespawnText.
			MainText.gameObject.SetActive(false);
            CurrentText.gameObject.SetActive(false);
            GoldButton.gameObject.SetActive(false);
            TicketButton.gameObject.SetActive(false);
			RespawnNomalText.gameObject.SetActive(false);
			LargeWindow.gameObject.SetActive(false);
            SmallWindow.gameObject.SetActive(true);
		    NotRespawnText.text=respawn_mes;
			gameObject.SetActive(true);
		}
	}
}
