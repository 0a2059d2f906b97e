/*
 * Drives one rolling character image. ChangeMoji runs as the completion callback of the y-scale
 * tween set up by TextureRollEffect. While the image is squashed below half height, ChangeMoji
 * swaps its sprite, either cycling from a random start or showing the sprite at m_StopIndex. Once
 * a fixed image is back above half height, it pops to 1.5 and then returns to 1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SpriteRoll : MonoBehaviour {

    TextureRollEffect m_TextureRollEffect;
    Image m_Image;
    int m_RollIndex = -1;
    
    int _StopIndex;
    /// <summary>
    /// Any negative value clears the fixed flag, so the image rolls again; -1 is the value
    /// ChangeMoji treats as not stopped.
    /// </summary>
    public int m_StopIndex
    {
        get{return _StopIndex;}
        set
        {
            if(value < 0)
            {
                m_isImageFix = false;
            }
            _StopIndex = value;
        }
    }

    bool m_isImageFix = false;

    void Awake()
    {
        // Reads its sprites from a TextureRollEffect on the parent object, which must be present
        // when this component is added.
        m_TextureRollEffect = gameObject.transform.parent.gameObject.GetComponent<TextureRollEffect>();
        m_Image = GetComponent<Image>();

        m_StopIndex = -1;
    }

    void ChangeMoji()
    {
        if(gameObject.transform.localScale.y < 0.5)
        {
            if(m_StopIndex == -1)
            {
                if(m_RollIndex == -1)
                    m_RollIndex = UnityEngine.Random.Range(0,m_TextureRollEffect.m_Sprites.Length - 1);

                // Advances one sprite per squash and wraps around: with 5 sprites, index 4 goes to
                // 0.
                m_RollIndex = (m_RollIndex+1) % (m_TextureRollEffect.m_Sprites.Length);
                Sprite sprite = m_TextureRollEffect.m_Sprites[m_RollIndex];
                m_Image.sprite = sprite;
            }
            else
            {
                m_Image.sprite = m_TextureRollEffect.m_Sprites[m_StopIndex];
                m_isImageFix = true;
            }
        }
        else
        {
            if(m_isImageFix && m_StopIndex != -1)
            {
                Hashtable ht = new Hashtable();
                ht.Add("y", 1.5f);
                ht.Add("time", 0.025f);
                ht.Add("easetype", iTween.EaseType.linear);

                ht.Add("oncomplete", "OnCompleteScaleUp");
                ht.Add("oncompletetarget", gameObject);
                iTween.ScaleTo(gameObject, ht);
            }
        }
    }

    void OnCompleteScaleUp()
    {
        Hashtable ht = new Hashtable();
        ht.Add("y", 1f);
        ht.Add("time", 0.025f);
        ht.Add("easetype", iTween.EaseType.linear);

        iTween.ScaleTo(gameObject, ht);
    }
}
