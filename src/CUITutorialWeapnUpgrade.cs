/*
 * Tutorial version of the weapon upgrade window, kept as a single prefab instance. On first
 * creation, GetInstance wires the reinforce button to open the detail window for the selected
 * weapon and hide the list and status panel. It also registers a back action that restores the
 * list. Every call reparents the window, shows it and opens the list. OnClickWeaponList records
 * the selected node and fills the status panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CUITutorialWeapnUpgrade : MonoBehaviour
{
    [SerializeField]
    private CUIWeaponUpgrade m_WeaponUpgradeWindow;
    //元のリスト
    [SerializeField]
    private WeaponUpGradeList m_WeaponUpGradeList;
    //ステータスパネル
    [SerializeField]
    private SelectWeaponStatusPanel m_WeaponStatusPanel;
    [SerializeField]
    private Button m_ReinforceButton;     //強化ボタン

    private SelectWeaponListNode m_SelectWeapon;

    /// <summary>
    /// Created once from the prefab and reused on later calls.
    /// </summary>
    private static CUITutorialWeapnUpgrade mInstance;

    /// <summary>
    /// Shorthand accessors for the save data and resource manager singletons.
    /// </summary>
    protected CSaveDataManager SaveMan { get { return CMonoSingleton<CSaveDataManager>.Instance; } }
    protected CResourceManager ResMan { get { return CMonoSingleton<CResourceManager>.Instance; } }

    /// <summary>
    /// チュートリアル用インスタンスを返す
    /// </summary>
    /// <param name="i_Parent"></param>
    /// <returns></returns>
    public static CUITutorialWeapnUpgrade GetInstance(Transform i_Parent)
    {
        // The reinforce listener is added only when the prefab is created, so reuse does not stack
        // listeners.
        if (mInstance == null)
        {
            var iResultObj = (Instantiate(CMonoSingleton<CResourceManager>.Instance.Load("Prefabs/UI/OutGame/WeaponUpgradeWindow"), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject);
            // The result is null when the instantiated object is not a GameObject.
            if (iResultObj == null)
            {
                return null;
            }
            mInstance = iResultObj.GetComponent<CUITutorialWeapnUpgrade>();

            //強化ボタンが押されたらspecialの処理を始める
            mInstance.m_ReinforceButton.onClick.AddListener(() =>
            {
                mInstance.m_WeaponUpgradeWindow.OnClick_OpenDetailWindow(mInstance.m_SelectWeapon);
                mInstance.m_WeaponUpGradeList.gameObject.SetActive(false);
                mInstance.m_WeaponStatusPanel.gameObject.SetActive(false);

                // After the detail view, going back shows and refreshes the list and hides the
                // upgrade window.
                BackHistoryManager.Instance.AddAction(() =>
                {
                    mInstance.m_WeaponUpGradeList.gameObject.SetActive(true);
                    mInstance.m_WeaponUpgradeWindow.gameObject.SetActive(false);
                    mInstance.m_WeaponUpGradeList.UpdateWeaponList();
                });
            });
        }

        // 親オブジェクトを設定する
        if (i_Parent != null)
        {
            // Setting transform.parent keeps world position, so localPosition is reset right
            // after.
            mInstance.gameObject.transform.parent = i_Parent;
        }
        mInstance.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);

        if (mInstance == null)
        {
            mInstance = new CUITutorialWeapnUpgrade();
        }
        // Each call starts with the status panel hidden until a weapon is picked.
        mInstance.gameObject.SetActive(true);
        mInstance.m_WeaponStatusPanel.gameObject.SetActive(false);
        mInstance.m_WeaponUpGradeList.Open();
        return mInstance;
    }

    public void CloseWindow()
    {
        m_WeaponStatusPanel.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Stores the node the reinforce button later passes on; it is null until the first selection.
    /// The after-weapon slot is cleared and the list icon updated.
    /// </summary>
    public void OnClickWeaponList(SelectWeaponListNode node)
    {
        m_WeaponStatusPanel.gameObject.SetActive(true);
        m_SelectWeapon = node;
        m_WeaponStatusPanel.SetCurrentWeapon(node.CacheData, false);
        m_WeaponStatusPanel.SetAfterWeapon(null, false, true);
        m_WeaponUpGradeList.SetWeaponStatusIcon(node);
    }
}
