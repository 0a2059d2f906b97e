/*
 * Gates entry to the real-time battle sub scene on the battle schedule held by HomeSceneManager. A
 * click compares the web request manager's current time with each schedule's UTC start and end
 * ticks. If no window is open now, it shows an OK-only message that names the next window or says
 * none is set, and it routes closing through the back history. Only inside an open window does it
 * turn off the back key, set the header title, load targetScene asynchronously, and then run the
 * base class state change and cooldown.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class HomeSceneRTBattleUIStatusButton : HomeSceneUIStatusButton {
	[SerializeField] private CUICmnMessageWin _messageWin;

	[SerializeField] private string targetScene;
	[SerializeField] private string scceneTitle;
	[SerializeField] private bool useAdditive = true;

	public override void OnPointerClick(PointerEventData peve) {
		bool clickable = false;
		int countNotOpenedSchedule = 0;

		int schedeulCount = HomeSceneManager.instance.GetBattleScheduleCount();

		// With no schedules at all, the window says real-time battle is unavailable and the next
		// time is undecided, and the click ends here.
		if (schedeulCount <= 0) {
			string message = string.Format("ただいまの時間はリアルタイム対戦が行えません。\n" +
				"次の開催時刻は、未定です。");
			_messageWin.TitleText = string.Empty;
			_messageWin.SetMessageText( 0, message );
			_messageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
			_messageWin.Open();
			// Closing is pushed onto the back history, and the OK button invokes that action, so
			// the back key and the button close the window the same way.
			BackHistoryManager.Instance.AddAction(() => {
				_messageWin.Close(null);
			});
			_messageWin.OnButtonClickCallback = ( int buttonId ) => {
				BackHistoryManager.Instance.InvokeAction();
			};
			return;
		}

		for (int i = 0; i < schedeulCount; i++) {
			var schedule = HomeSceneManager.instance.GetBattleSchedule(i);
			DateTime nowTime = CMonoSingleton<CWebRequestManager>.Instance.NowTime;
			var startDate = new DateTime(schedule.StartDate, DateTimeKind.Utc);
			var endDate = new DateTime(schedule.EndDate, DateTimeKind.Utc);

			if (nowTime >= startDate && nowTime < endDate) {
				clickable = true;
				break;
			}

			// Counts schedules whose start has passed without being current. For example, with
			// three schedules where the first two are over, the count ends at 2, and index 2 is
			// then read as the next window.
			if (nowTime >= startDate) {
				countNotOpenedSchedule++;
			}
		}

		if (clickable == false) {
			string message;
			// When every schedule has already started and is not current, no next time is shown.
			if (countNotOpenedSchedule >= schedeulCount) {
				message = string.Format("ただいまの時間はリアルタイム対戦が行えません。\n" +
					"次の開催時刻は、未定です。");
			} else {
			DateTime startTime = new DateTime(HomeSceneManager.instance.GetBattleSchedule(countNotOpenedSchedule).StartDate, DateTimeKind.Utc);
			DateTime endTime = new DateTime(HomeSceneManager.instance.GetBattleSchedule(countNotOpenedSchedule).EndDate, DateTimeKind.Utc);

			// The schedule ticks are UTC, so the device's current UTC offset is added before
			// formatting as month, day, AM/PM marker and 12-hour time.
			TimeZone localZone = TimeZone.CurrentTimeZone;
			TimeSpan currentOffset = localZone.GetUtcOffset(DateTime.Now);

			startTime += currentOffset;
			endTime += currentOffset;

			message = string.Format(
				"ただいまの時間はリアルタイム対戦が行えません。\n"	+ 
				"次の開催時刻は、{0}～{1}です。",
				startTime.ToString( "MM月dd日tthh:mm" ),
				endTime.ToString( "MM月dd日tthh:mm" ) );
			}

			_messageWin.TitleText = string.Empty;
			_messageWin.SetMessageText( 0, message );
			_messageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
			_messageWin.Open();
			BackHistoryManager.Instance.AddAction(() => {
				_messageWin.Close(null);
			});
			_messageWin.OnButtonClickCallback = ( int buttonId ) => {
				BackHistoryManager.Instance.InvokeAction();
			};

			return;
		}

		// The back key stays off until the loaded HomeSubScene re-enables it in Start.
		// base.OnPointerClick performs the state change and starts the cooldown lock.
		BackKeyContoroller.Instance.DisableBackKey();
		HomeSceneManager.instance.SetHeaderTitle(scceneTitle);
		StartCoroutine(LoadSceneAsync());
		base.OnPointerClick(peve);
	}

	private IEnumerator LoadSceneAsync() {
		// EventSystemController is off during the load and for another half second after it
		// completes.
		EventSystemController.enabled = false;
		yield return SceneManager.LoadSceneAsync(targetScene, useAdditive ? LoadSceneMode.Additive : LoadSceneMode.Single);
		yield return new WaitForSeconds(0.5f);
		EventSystemController.enabled = true;
	}
}
