/*
 * Supplies a scrolling list with item views for one of two receiving-box lists. The serialized
 * CUIReceivingBox provides the row count and the data for each row, chosen by m_BoxType.
 * OnUpdateItem fills each reused row through a different list-item component for each list, and
 * only the unreceived list asks the box whether a row is selected. The box type comes from the
 * constructor argument, which the log subclass passes as GETED_LOG.
 */
using UnityEngine;


/// <summary>
/// 受信箱用ScrollExのアイテムView
/// </summary>
public class CUIReceivingBoxScrollExItemView : MonoBehaviour, IScrollExItemView
{
  // 表示アイテムの列挙
  public enum EBoxType : int
  {
    NONE_GET_ITEM = 0,     // 受信箱
    GETED_LOG,             // 受信済みログ
  }

  [SerializeField]
  private CUIReceivingBox m_UI = null;

  /// <summary>
  /// Chooses both the data source queried on m_UI and which list-item component OnUpdateItem looks
  /// up on each row.
  /// </summary>
  private EBoxType m_BoxType = EBoxType.NONE_GET_ITEM;


  // --------------------------------------------------------------

  /// <summary>
  /// コンストラクタ
  /// </summary>
  /// <param name="i_BoxType"></param>
  public CUIReceivingBoxScrollExItemView(EBoxType i_BoxType=EBoxType.NONE_GET_ITEM)
    : base()
  {
    m_BoxType = i_BoxType;
  }

  // ===============================================================

  /// <summary>
  /// 初期化処理
  /// </summary>
  void Start()
  {
  }

  // ===============================================================
  // インターフェイス(IScrollExItemView)メソッド

  public int GetReuseItemLen()
  {
    // The pool size is fixed at 8 reused rows, whatever the data count is.
    return 8;
  }

  public int GetMaxItemLen()
  {
    return m_UI.GetNowScrollDataCount(m_BoxType);
  }


  /// <summary>
  /// スクロール更新時にコールバックとして呼ばれる
  /// </summary>
  /// <param name="index">表示インデックス</param>
  /// <param name="item">表示するアイテムTransform</param>
  public void OnUpdateItem(int index, RectTransform item)
  {
    // Rows whose index is at or beyond the current data count are left untouched rather than
    // cleared.
    if( index < GetMaxItemLen() ) {
      var kIUserReceiveBoxData = m_UI.GetScrollItemData(m_BoxType, index);

      if (EBoxType.NONE_GET_ITEM == m_BoxType) {
        var kIListItem = item.GetComponent<CUIListItem_ReceivingData>();
        // The row's highlight comes from the box's selection state for this entry's Id.
        kIListItem.SetupContent( kIUserReceiveBoxData, m_UI.IsSelectedId(kIUserReceiveBoxData.Id) );
      } else {
        var kIListItem = item.GetComponent<CUIListItem_ReceivingLogData>();
        kIListItem.SetupContent( kIUserReceiveBoxData, false );
      } // if
    } // if

    return;
  } // func
} // class
