/*
 * Shows a map's preview name and fades a canvas group in. The map name comes from the resource
 * database by id. The fade runs as a coroutine that the caller starts.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FieldCamera : MonoBehaviour
{
    #region [Serialize Field]
    [SerializeField] private CanvasGroup targetCanvasGroup;
    [SerializeField] private Text MapName;
    #endregion

    #region [Public Method]
    public void StartMapNameObject(int mapId)
    {
        // If the map id is not found, or no Text is assigned, the label is left unchanged.
        var MapData = CMonoSingleton<CResourceManager>.Instance.DB.GetBaseMapDef(mapId);

        if (MapData != null)
        {
            if (MapName != null)
            {
                // 맵이름 설정
                MapName.text = MapData.PreviewName;
            }
        }
    }

    /// <summary>
    /// Despite its name, it drives alpha from 0 to 1.
    /// </summary>
    public IEnumerator fadeOut( float duration = GameDef.DefaultFadeTime )
    {
        yield return fadeCoroutine( 0f, 1f, duration );
    }
    #endregion

    #region [Private Method]
    IEnumerator fadeCoroutine(float startTransparency, float endTransparency, float duration) 
    {
		float t = 0;
        
        t = 0;
        // Example: with duration 1 and t 0.5, alpha is 0.5. A duration of 0 or less skips the
        // loop.
        while (t < duration) 
        {	
            float transparency = Mathf.Lerp(startTransparency, endTransparency, t/duration );
            targetCanvasGroup.alpha = transparency;
            t += Time.deltaTime;
            yield return null;
        }
        // The loop ends at the frame where t first reaches duration, so the exact end value is set
        // here.
        targetCanvasGroup.alpha = endTransparency; 
    }
    #endregion
}
