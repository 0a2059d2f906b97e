using UnityEngine;

/// <summary>
/// 受信済みログ用ScrollExアイテムView
/// </summary>
public class CUIReceivingBoxScrollEx_GetLogItemView : CUIReceivingBoxScrollExItemView
{

  /// <summary>
  /// コンストラクタ
  /// </summary>
  public CUIReceivingBoxScrollEx_GetLogItemView()
    : base(EBoxType.GETED_LOG)
  {
  }

}
