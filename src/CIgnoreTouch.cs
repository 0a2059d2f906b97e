/*
 * A Button whose raycast filter rejects every point, so its graphic never receives pointer hits.
 */
using UnityEngine;
using UnityEngine.UI;

public class CIgnoreTouch : Button, ICanvasRaycastFilter
{
    public bool IsRaycastLocationValid(Vector2 i_ScreenPos, Camera i_EventCamera)
    {
        return false;
    }
}
