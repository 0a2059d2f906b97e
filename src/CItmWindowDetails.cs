/*
 * Shows an item-details popup whose content is staged in static fields before the window starts.
 * Callers use SetParam and SetIcon to store text and an icon path. Awake raises the static open
 * flag and finds the child buttons, texts and image by path, wiring the four buttons to their
 * handlers. Start then copies the stored strings into the texts and loads the icon sprite through
 * the resource manager, using a fixed texture path when no icon path is set. The back button hides
 * the object, removes this component, clears the flag and strips every button listener. Because
 * the data is static, every instance shares it, and the icon path stays from the previous SetIcon
 * call until it is replaced.
 */
using UnityEngine;
using UnityEngine.UI;

public class CItmWindowDetails : MonoBehaviour
{
    [SerializeField]
    private Button mBtn_Compose;
    [SerializeField]
    private Button mBtn_Repair;
    [SerializeField]
    private Button mBtn_Sale;
    [SerializeField]
    private Button mBtn_Back;
    [SerializeField]
    private Text mTxt_SpecValue;
    [SerializeField]
    private Text mTxt_Spec;
    [SerializeField]
    private Text mTxt_ItemCaption;
    [SerializeField]
    private Text mTxt_ItemName;
    [SerializeField]
    private Image mIm_ItemVisual;

    /// <summary>
    /// Static so callers can fill these through SetParam before any instance exists; SetItemData
    /// reads them once in Start, so later changes do not reach a window that is already showing.
    /// </summary>
    private static string mStr_ItemName = string.Empty;
    private static string mStr_itemCaption = string.Empty;
    private static string mStr_SpecValue = string.Empty;
    private static string mStr_Spec = string.Empty;

    /// <summary>
    /// Cached in Awake and cleared in PressBack, which checks it against null before hiding and
    /// destroying.
    /// </summary>
    GameObject mGo;

    /// <summary>
    /// True from Awake until PressBack; being static, it reflects whichever instance ran last.
    /// </summary>
    private static bool mIsItemWindow;
    public static bool IsItemWindow
    {
        get { return mIsItemWindow; }

    }

    /// <summary>
    /// Empty means SetItemData loads the fallback sprite; nothing here resets it, so an earlier
    /// SetIcon path carries over to the next window.
    /// </summary>
    private static string mStr_IconPath = string.Empty;


    /// <summary>
    /// Awake runs before Start, so WindowInit has found the Text and Image references by the time
    /// SetItemData fills them.
    /// </summary>
    private void Awake()
    {
        mIsItemWindow = true;
        WindowInit();
        mGo = gameObject;
    }

    private void Start()
    {
        SetItemData();
        Debug.Log(mGo.name);
    }

    private void Update()
    {
        
    }

    /// <summary>
    /// 컴포넌트 초기화
    /// </summary>
    void WindowInit()
    {
        // The button container must exist: unlike the later lookups, this result is used without a
        // null check.
        Transform ItemWindow_transform = transform.Find("Window/bg_ButtonSet/").GetComponent<Transform>();
        Transform temp_transform;

        
        // Each button is optional; if the child or its Button is missing, the serialized field
        // keeps its inspector value and no listener is added.
        temp_transform = ItemWindow_transform.Find("btn_Compose");
        if (temp_transform != null)
        {
            mBtn_Compose = temp_transform.GetComponent<Button>();
            if (mBtn_Compose != null)
            {
                mBtn_Compose.onClick.AddListener(PressCompose);
            }
        }

        temp_transform = ItemWindow_transform.Find("btn_Repair");
        if (temp_transform != null)
        {
            mBtn_Repair = temp_transform.GetComponent<Button>();
            if (mBtn_Repair != null)
            {
                mBtn_Repair.onClick.AddListener(PressRepair);
            }
        }

        temp_transform = ItemWindow_transform.Find("btn_Sale");
        if (temp_transform != null)
        {
            mBtn_Sale = temp_transform.GetComponent<Button>();
            if (mBtn_Sale != null)
            {
                mBtn_Sale.onClick.AddListener(PressSale);
            }
        }

        temp_transform = ItemWindow_transform.Find("btn_Back");
        if (temp_transform != null)
        {
            mBtn_Back = temp_transform.GetComponent<Button>();
            if (mBtn_Back != null)
            {
                mBtn_Back.onClick.AddListener(PressBack);
            }
        }

        // Text and image paths are resolved from this object's own transform, not from the button
        // container.
        temp_transform = transform.Find("Window/txt_ItemName");
        if (temp_transform != null)
        {
            mTxt_ItemName = temp_transform.GetComponent<Text>();
        }

        temp_transform = transform.Find("Window/RightColumn/Item_Caption/txt_ItemCaption");
        if (temp_transform != null)
        {
            mTxt_ItemCaption = temp_transform.GetComponent<Text>();
        }

        temp_transform = transform.Find("Window/RightColumn/txt_SpecValue");
        if (temp_transform != null)
        {
            mTxt_SpecValue = temp_transform.GetComponent<Text>();
        }

        temp_transform = transform.Find("Window/RightColumn/txt_Spec");
        if (temp_transform != null)
        {
            mTxt_Spec = temp_transform.GetComponent<Text>();
        }

        temp_transform = transform.Find("Window/LeftColumn/ItemVisual/im_ItemVisual");
        if (temp_transform != null)
        {
            mIm_ItemVisual = temp_transform.GetComponent<Image>();
        }
    }
    /// <summary>
    /// 자식 요소들에게 줄 아이템 정보 세팅
    /// </summary>
    public static void SetParam(string itemName, string itemCaption, string specValue="", string Spec = "")
    {
        // Only affects windows whose Start runs after this call.
        mStr_itemCaption = itemCaption;
        mStr_ItemName = itemName;
        mStr_SpecValue = specValue;
        mStr_Spec = Spec;
    }
    public static void SetIcon(string path)
    {
        mStr_IconPath = path;
    }
    /// <summary>
    /// Each Text that was not found is skipped; the image is always given a sprite when it exists.
    /// </summary>
    private void SetItemData()
    {
        if (mTxt_ItemName != null)
        {
            mTxt_ItemName.text = mStr_ItemName;
        }

        if (mTxt_ItemCaption != null)
        {
            mTxt_ItemCaption.text = mStr_itemCaption;
        }

        if (mTxt_SpecValue != null)
        {
            mTxt_SpecValue.text = mStr_SpecValue;
        }

        if (mTxt_Spec != null)
        {
            mTxt_Spec.text = mStr_Spec;
        }

        if(mIm_ItemVisual != null)
        {
            // A stored path is loaded as is; otherwise the fixed texture path below is used.
            if(!string.IsNullOrEmpty(mStr_IconPath))
            {
                Sprite sp = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(mStr_IconPath);
                mIm_ItemVisual.sprite = sp;
            }
            else
            {
                Sprite sp = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>("Textures/3110/im_Item_w1");
                mIm_ItemVisual.sprite = sp;
            }
        }
    }
    void PressCompose()
    { }
    void PressRepair()
    { }
    void PressSale()
    { }
    /// <summary>
    /// Destroy is deferred to the end of the frame, so the remaining lines still run on this
    /// component after the call.
    /// </summary>
    void PressBack()
    {
        Debug.Log("Back");
        if (mGo != null)
        {
            mGo.SetActive(false);
            Destroy(mGo.GetComponent<CItmWindowDetails>());
        }
        mIsItemWindow = false;
        mGo = null;
        // These four calls dereference the button fields, so each button must have been found in
        // WindowInit or assigned in the inspector.
        mBtn_Compose.onClick.RemoveAllListeners();
        mBtn_Repair.onClick.RemoveAllListeners();
        mBtn_Sale.onClick.RemoveAllListeners();
        mBtn_Back.onClick.RemoveAllListeners();
    }
}
