/*
 * Upgrade menu screen. Each button hides the menu, opens one sub-window (character upgrade, weapon
 * upgrade, weapon decompose or weapon repair) and pushes a back action onto BackHistoryManager.
 * That back action closes the window, restores the header title and the menu, and calls
 * TryChangeStateBack(false). The three weapon entries first start a server time sync and then go
 * through CSaveDataManager.CheckWeaponSyncAction: its success callback opens the window and its
 * failure callback shows an OK error dialog. The back button runs the newest back action and
 * returns to the home scene once fewer than three entries remain, and resuming from a pause starts
 * another time sync.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class CUIUpgradeRoom : MonoBehaviour
{
    [SerializeField]
	private GameObject ButttonMenue;

    [SerializeField]
    private Animator m_UIStatusBackButton;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null whenever no upgrade room exists.
    /// </summary>
    public static CUIUpgradeRoom instance;

	/// <summary>
	/// Records that a pause has been seen, so only a pause followed by a resume leads to a time
	/// sync.
	/// </summary>
	private bool isSuspended = false;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    public void OnClicKBackButton()
    {
        // The newest back action runs first and the stack count is read afterwards, so the count
        // reflects the state after that action; with 2 entries left, for example, the screen goes
        // back to the home scene.
        BackHistoryManager.Instance.InvokeAction();
        int preBackCount = 0;
        preBackCount = 3;
        if (BackHistoryManager.Instance.GetStackCount() < preBackCount)
        {
            HomeSceneManager.instance.returnToHomeScene();
        }

    }

    void Start()
    {
        CUITutorialAdventure.GetInstanceWithCheck(ETutorialFirstView.UpgradeTop);
    }

    public void OnClickCharacterUpGrade()
    {
        // The window is created or reused and parented under this screen before the menu is
        // hidden; the back action captures this instance so it can close it.
        CUICharacterUpgradeManager Win = CUICharacterUpgradeManager.GetInstance(this.transform);
        ButttonMenue.SetActive(false);
        HomeSceneManager.instance.SetHeaderTitle("強化キャラ選択");
        BackHistoryManager.Instance.AddAction(() =>
        {
            Win.CloseWindow();
            HomeSceneManager.instance.SetHeaderTitle("強化選択");
            HomeSceneManager.instance.TryChangeStateBack(false);
            ButttonMenue.SetActive(true);
        });
    }

    public void OnClickWeaponUpGrade()
    {
        // The time sync is started as a coroutine and is not waited for; the weapon sync check
        // begins in the same frame.
        StartCoroutine(CWebRequestManager.Instance.ServerTimeSync());
        // The first callback runs when the weapon data check succeeds and opens the window; the
        // second shows a connection error dialog and steps the home state back without opening
        // anything.
        CSaveDataManager.Instance.CheckWeaponSyncAction(
            () =>
            {
                CUITutorialWeapnUpgrade Win = CUITutorialWeapnUpgrade.GetInstance(this.transform);
                ButttonMenue.SetActive(false);
                HomeSceneManager.instance.SetHeaderTitle("武器強化");
                BackHistoryManager.Instance.AddAction(() =>
                {
                    Win.CloseWindow();
                    HomeSceneManager.instance.SetHeaderTitle("強化選択");
                    HomeSceneManager.instance.TryChangeStateBack(false);
                    ButttonMenue.SetActive(true);
                });
            },
            () =>
            {
                CUICmnMessageWin CommonWin = CUIManager.Instance.StaticCanvas.CmnMessageWinRef;
                CommonWin.OpenCommonWindowOk(
                    "通信エラー",
                    "データの取得に失敗しました。\n通信状態の良いところでやり直してください",
                () =>
                {
                    HomeSceneManager.instance.TryChangeStateBack(false);

                });
            });


    }

    public void OnClickWeaponBreakUp()
    {
        StartCoroutine(CWebRequestManager.Instance.ServerTimeSync());
        CSaveDataManager.Instance.CheckWeaponSyncAction(
            () =>
            {
                WeaponDecomposeWindow Win = WeaponDecomposeWindow.GetInstance(this.transform);
                ButttonMenue.SetActive(false);
                HomeSceneManager.instance.SetHeaderTitle("武器分解");
                BackHistoryManager.Instance.AddAction(() =>
                {
                    Win.Close();
                    HomeSceneManager.instance.SetHeaderTitle("強化選択");
                    HomeSceneManager.instance.TryChangeStateBack(false);
                    ButttonMenue.SetActive(true);
                });
            },
            () =>
            {
                CUICmnMessageWin CommonWin = CUIManager.Instance.StaticCanvas.CmnMessageWinRef;
                CommonWin.OpenCommonWindowOk(
                    "通信エラー",
                    "データの取得に失敗しました。\n通信状態の良いところでやり直してください",
                () =>
                {
                    HomeSceneManager.instance.TryChangeStateBack(false);

                });
            });

    }

    public void OnClickChipCreate()
    {
    }

    public void OnClickWeaponRepair()
    {
        StartCoroutine(CWebRequestManager.Instance.ServerTimeSync());
        CSaveDataManager.Instance.CheckWeaponSyncAction(() =>
        {
            WeaponRepairWindow Win = WeaponRepairWindow.GetInstance(this.transform);
            ButttonMenue.SetActive(false);
            HomeSceneManager.instance.SetHeaderTitle("武器修理");
            BackHistoryManager.Instance.AddAction(() =>
            {
                Win.Close();
                HomeSceneManager.instance.SetHeaderTitle("強化選択");
                HomeSceneManager.instance.TryChangeStateBack(false);
                ButttonMenue.SetActive(true);
            });
        },
        () =>
        {
            CUICmnMessageWin CommonWin = CUIManager.Instance.StaticCanvas.CmnMessageWinRef;
            CommonWin.OpenCommonWindowOk(
                "通信エラー",
                  "データの取得に失敗しました。\n通信状態の良いところでやり直してください",
            () =>
            {
                HomeSceneManager.instance.TryChangeStateBack(false);

            });
        });
    }


    /// <summary>
    /// The isSuspended flag ignores repeated pause or resume calls, so one resume after a pause
    /// starts exactly one server time sync.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            if (this.isSuspended)
                return;
            this.isSuspended = true;
        }
        else
        {
            if (!this.isSuspended)
                return;
            this.isSuspended = false;
            StartCoroutine(CWebRequestManager.Instance.ServerTimeSync());
        }
    }
}
