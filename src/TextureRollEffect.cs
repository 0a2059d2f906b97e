/*
 * Shows a row of rolling character images that stop one by one on the sprites listed in
 * m_FixedArray. Start clones m_ImageBase once per entry, attaches a SpriteRoll to each and calls
 * Restart. Restart sets every SpriteRoll rolling, starts a looping y-scale tween that calls
 * ChangeMoji on each image, and restarts FixedMoji, which sets each stop index in turn. Restart
 * needs m_ImageArray from Start, and each m_FixedArray value must be a valid m_Sprites index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextureRollEffect : MonoBehaviour {

    public  Sprite[] m_Sprites;

    [SerializeField] Image m_ImageBase;
    [SerializeField] float m_ChangeMojiTime = 0.03f;

    Image[] m_ImageArray;
    [SerializeField] int[] m_FixedArray;

    int m_FixedCount;

    [SerializeField] float m_DelayMoji = 0.5f;
    [SerializeField] float m_StartWaitTime = 2;
    [SerializeField] bool m_isAllDisp = true;
    [SerializeField] bool m_isLeft = true;

    void Start ()
    {
        m_ImageArray = new Image[m_FixedArray.Length];
        // The first slot reuses m_ImageBase, so m_FixedArray needs at least one entry.
        m_ImageArray[0] = m_ImageBase;
        RectTransform rt = m_ImageBase.gameObject.GetComponent<RectTransform>();

        for (int i = 1; i < m_FixedArray.Length; i++)
        {
            Image img = GameObject.Instantiate(m_ImageBase);
            img.gameObject.transform.SetParent(m_ImageBase.transform.parent);
            RectTransform copyRT = img.gameObject.GetComponent<RectTransform>();
           
            Vector2 vec = rt.anchoredPosition;
            // Clones sit side by side to the right: a base at x 10 with width 40 puts them at 50,
            // 90 and 130.
            vec.x = vec.x + (copyRT.sizeDelta.x * i);
            copyRT.anchoredPosition = vec;
            m_ImageArray[i] = img;
        }

        foreach (Image img in m_ImageArray)
        {
            // Adding the component runs SpriteRoll's Awake at once, which looks up a
            // TextureRollEffect on the image's parent.
            img.gameObject.AddComponent<SpriteRoll>();
            img.sprite = m_Sprites[UnityEngine.Random.Range(0, m_Sprites.Length - 1)];
        }

        Restart();
    }

    void Update () {
		
	}

    IEnumerator FixedMoji()
    {
        yield return new WaitForSeconds(m_StartWaitTime);

        if(m_isLeft)
        {
            do
            {
                yield return new WaitForSeconds(m_DelayMoji);
                Image img = m_ImageArray[m_FixedCount];
                SpriteRoll sr = img.gameObject.GetComponent<SpriteRoll>();
                // Stops go left to right from index 0, and each stop also enables the next image,
                // so with m_isAllDisp off the characters appear one at a time.
                sr.m_StopIndex = m_FixedArray[m_FixedCount];
                m_FixedCount ++;

                if(m_FixedCount < m_FixedArray.Length)
                {
                    m_ImageArray[m_FixedCount].enabled = true;
                }
               
            } while(m_FixedCount < m_FixedArray.Length);
        }
        else
        {
            do
            {
                yield return new WaitForSeconds(m_DelayMoji);
                Image img = m_ImageArray[m_FixedCount];
                SpriteRoll sr = img.gameObject.GetComponent<SpriteRoll>();
                sr.m_StopIndex = m_FixedArray[m_FixedCount];
                // Right mode walks from the last index down to 0 in the same way.
                m_FixedCount --;

                if(m_FixedCount >= 0)
                {
                    m_ImageArray[m_FixedCount].enabled = true;
                }
            } while(m_FixedCount >= 0);
        }
    }

    public void Restart()
    {
        foreach (Image img in m_ImageArray)
        {
            if(m_isAllDisp)
            {
                img.enabled = true;
            }
            else
            {
                img.enabled = false;
            }

            SpriteRoll sr = img.gameObject.GetComponent<SpriteRoll>();
            sr.m_StopIndex = -1;
        }

        if(m_isLeft)
        {
            m_FixedCount = 0;
        }
        else
        {
            m_FixedCount = m_ImageArray.Length -1;
        }

        m_ImageArray[m_FixedCount].enabled = true;
        
        foreach (Image img in m_ImageArray)
        {
            GameObject obj = img.gameObject;
            Hashtable ht = new Hashtable();
            ht.Add("y", 0);
            // Random extra time of up to a quarter keeps the images out of step: 0.03 gives
            // durations from 0.03 to 0.0375 seconds.
            ht.Add("time", m_ChangeMojiTime + UnityEngine.Random.Range(0, m_ChangeMojiTime / 4));
            ht.Add("easetype", iTween.EaseType.easeInCubic);
            ht.Add("looptype", iTween.LoopType.pingPong);
            ht.Add("oncomplete", "ChangeMoji");
            ht.Add("oncompletetarget", obj);
            // Stopping existing tweens first keeps a repeated Restart from stacking loops on the
            // same image.
            iTween.Stop(obj);
            iTween.ScaleTo(obj, ht);
        }

        // Stopping coroutines first keeps an earlier FixedMoji from going on stopping images after
        // a restart.
        StopAllCoroutines();
        StartCoroutine(FixedMoji());
    }

    public void IsAllDisp2(Toggle toggle)
    {
        m_isAllDisp = toggle.isOn;
    }

    public void IsLeft(Toggle toggle)
    {
        m_isLeft = toggle.isOn;
    }
}
