/*
 * Makes pointer events hit this object wherever the pointer is: Raycast appends one result for its
 * own GameObject at distance 0, with no camera, ignoring the pointer position.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/// <summary>
/// 強制的にレイキャストを可能にして、FlickButtonを使うための疑似Raycaster
/// </summary>
public class ForceRaycaster : BaseRaycaster
{
    public override Camera eventCamera
    {
        get { return null; }
    }
    /// <summary>
    /// 疑似レイキャストを登録して、グラフィック対象を強制的に認識させる
    /// </summary>
    public override void Raycast( PointerEventData eventData, List<RaycastResult> resultAppendList )
    {
        RaycastResult result = new RaycastResult();
        result.distance = 0;
        result.gameObject = gameObject;
        result.index = 0;
        result.module = this;
        resultAppendList.Add(result);
    }
}
