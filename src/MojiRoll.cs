/*
 * Rolling reveal for the direct child Images. Each child's authored sprite is saved as its final
 * value and then hidden. A coroutine reveals the children in list order, and every m_ChangeTime
 * seconds it flicks the current and pending children through random sprites loaded from
 * m_DictionaryPath. The current child settles on its saved sprite after a number of ticks that
 * starts at m_RollCount and shrinks by m_RollCountDecrease for each child, but never below one.
 * Restart stops the coroutine and replays the whole sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

[AddComponentMenu("UI/Moji Roll")] // メニュー
public class MojiRoll : MonoBehaviour
{
    [SerializeField]
    private string m_DictionaryPath;
    [SerializeField]
    private float m_ChangeTime = 0.05f;
    [SerializeField]
    private int m_RollCount = 5;
    [SerializeField]
    private float m_DelayTime;
    [SerializeField]
    private float m_RollCountDecrease;

    private Sprite[] m_SpriteArray;
    private List<Image> m_ImageChildren = new List<Image>();
    private List<Sprite> m_MasterSprite = new List<Sprite>();
    private int m_RollCounter;
    private int m_CurrentIndex;
    private float m_RollCountUpdate;

    void Awake()
    {
        Image[] image = gameObject.transform.GetComponentsInChildren<Image>();
        foreach (var child in image)
        {
            // GetComponentsInChildren also returns the object's own Image and deeper descendants,
            // so the parent test keeps only direct children.
            if (child.gameObject.transform.parent == gameObject.transform)
            {
                m_ImageChildren.Add(child);
            }
        }

        // This path must load at least one sprite, since the roll picks an index with Random.Range
        // over the array length.
        m_SpriteArray = Resources.LoadAll<Sprite>(m_DictionaryPath);
        foreach (var img in m_ImageChildren)
        {
            m_MasterSprite.Add(img.sprite);
            img.sprite = null;
            Color col = img.color;
            col.a = 0;
            img.color = col;
        }
    }

	// Use this for initialization
	void Start ()
    {
        m_RollCountUpdate = m_RollCount;
        m_RollCounter = Mathf.FloorToInt(m_RollCountUpdate);
        m_CurrentIndex = 0;
        StartCoroutine(RollUpdate());
	}

    /// <summary>
    /// Rollを初期化して再始動
    /// </summary>
    public void Restart()
    {
        StopAllCoroutines();
        foreach( var img in m_ImageChildren )
        {
            img.sprite = null;
            Color col = img.color;
            col.a = 0;
            img.color = col;
        }

        m_RollCountUpdate = m_RollCount;
        m_RollCounter = Mathf.FloorToInt(m_RollCountUpdate);
        m_CurrentIndex = 0;
        StartCoroutine(RollUpdate());
    }

	private IEnumerator RollUpdate()
    {
        if( m_DelayTime > 0.0f )
        {
            yield return new WaitForSeconds( m_DelayTime );
        }
        // At least one child Image is needed. Only the first is made visible here, and the rest
        // stay transparent until their turn.
        var col = m_ImageChildren[0].color;
        col.a = 1;
        m_ImageChildren[0].color = col;

        while (true)
        {
            m_RollCounter--;

            if ( m_RollCounter <= 0)
            {
                m_ImageChildren[m_CurrentIndex].sprite = m_MasterSprite[m_CurrentIndex];
                
                m_RollCountUpdate -= m_RollCountDecrease;
                // Trace with m_RollCount 5 and m_RollCountDecrease 1.5: the first child settles
                // after 5 ticks, the next after 3 (3.5 floored), then after 2, and then after 1
                // tick for every later child.
                if ( m_RollCountUpdate < 1 )
                {
                    m_RollCountUpdate = 1;
                }
                m_RollCounter = Mathf.FloorToInt( m_RollCountUpdate );
                m_CurrentIndex++;

                if (m_CurrentIndex >= m_ImageChildren.Count)
                {
                    break;
                }
                col = m_ImageChildren[m_CurrentIndex].color;
                col.a = 1;
                m_ImageChildren[m_CurrentIndex].color = col;
            }

            // ロール中処理
            for ( int i = m_CurrentIndex; i < m_ImageChildren.Count; i++ )
            {
                Image img = m_ImageChildren[i];
                img.sprite = m_SpriteArray[Random.Range(0, m_SpriteArray.Length)];
            }
            
            yield return new WaitForSeconds(m_ChangeTime);
        }
    }
	
}
