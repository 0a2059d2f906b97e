/*
 * Base for hub buttons. It wraps an optional Button and CanvasGroup, found in Awake, and fades the
 * group's alpha toward a target over time. SetAlpha sets the target and a per-second step, and
 * Update moves alpha by that step each frame until it reaches the target. The wrappers do nothing
 * when their component is missing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CUIHubButtonBase : MonoBehaviour
{
    protected Button button_;
    protected CanvasGroup canvasGroup_;

    float alphaStep_;
    bool fade_ = false;
    float targetAlpha_ = 1.0f;

    /// <summary>
    /// Subclasses that override Awake or Update need to call the base versions, or the cached
    /// components and the fade are lost.
    /// </summary>
    protected virtual void Awake()
    {
        button_ = gameObject.GetComponent<Button>();
        canvasGroup_ = GetComponent<CanvasGroup>();
    }

    protected virtual void Update()
    {
        if( canvasGroup_ != null && fade_ == true )
        {
            float newAlpha = Time.deltaTime * alphaStep_;
            float currentAlpha = canvasGroup_.alpha + newAlpha;

            if( alphaStep_ < 0.0f )
            {
                if( currentAlpha <= targetAlpha_ )
                {
                    fade_ = false;
                    currentAlpha = targetAlpha_;
                }
            }
            else
            {
                if( currentAlpha >= targetAlpha_ )
                {
                    fade_ = false;
                    currentAlpha = targetAlpha_;
                }
            }

            canvasGroup_.alpha = currentAlpha;
        }
    }

    public void SetAlpha( float alpha, float time )
    {
        if( canvasGroup_ != null )
        {
            targetAlpha_ = alpha;
            if( time <= 0.0f )
            {
                canvasGroup_.alpha = targetAlpha_;
                fade_ = false;
                return;
            }
            float subAlpha = targetAlpha_ - canvasGroup_.alpha;
            // The step is the alpha change per second. Fading from 0 to 1 over 0.5 s gives 2,
            // about 0.033 per frame at 60 fps. A zero difference ends the fade on the next Update.
            alphaStep_ = subAlpha / time;
            fade_ = true;
        }
    }

    public void AddOnClickListener( UnityAction func )
    {
        if( button_ != null )
        {
            button_.onClick.AddListener( func );
        }
    }

    public void RemoveAllOnClickListener()
    {
        if( button_ != null )
        {
            button_.onClick.RemoveAllListeners();
        }
    }

    public void SetButtonEnable( bool enable )
    {
        if( button_ != null )
        {
            button_.interactable = enable;
        }
    }

    public void SetActive( bool active )
    {
        this.gameObject.SetActive( active );
    }
}
