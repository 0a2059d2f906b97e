/*
 * Scrolls a row of Text labels leftward as an endless ticker across this object's width, cycling
 * through m_StringArray. Setup, run from Start when strings exist, reuses m_TextBase as the first
 * label and clones it until the row covers the area. Each frame Update shifts every label. Once
 * the front label has fully left the left edge, Update moves it to the back with the next string.
 * It also appends a clone when the back label's right edge comes inside the area. Both paths share
 * m_CurrentIndex, so the strings keep their order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoopText : MonoBehaviour
{
    [SerializeField] Text m_TextBase;
    [SerializeField] float m_MoveSpeed = 0.5f;
    List<Text> m_Texts = new List<Text>();
    [SerializeField] string[] m_StringArray;
    RectTransform m_AreaRectTransform;
    int m_CurrentIndex = 0;
    bool m_isInit = false;

    void Start()
    {
        // 開始文章を作業用テキストで置き換える
        m_TextBase.text = string.Empty;

        if(m_StringArray != null)
        {
            Setup();
        }
    }

    void Update()
    {
        // Update does nothing until Setup has run, so a null m_StringArray leaves the ticker idle.
        if (m_isInit == false) return;

        // 全てのテキストを移動させる
        foreach(Text text in m_Texts)
        {
            RectTransform rect = text.gameObject.GetComponent<RectTransform>();
            Vector2 pos = rect.anchoredPosition;

            // The shift is a fixed amount per frame, not scaled by frame time, so the scroll speed
            // follows the frame rate.
            pos.x -= m_MoveSpeed;

            rect.anchoredPosition = pos;
        }

        // 先頭のテキストが端まで行ったら先頭から取り除いて最後に加える
        {
            Text text = m_Texts[0];
            RectTransform rect = text.gameObject.GetComponent<RectTransform>();
            Vector2 pos = rect.anchoredPosition;
            float posx = pos.x;
            Vector2 size = rect.sizeDelta;

            // A label is off screen once its right edge, x plus width, reaches 0; it is then moved
            // to just after the last label instead of being destroyed.
            if (posx + size.x <= 0)
            {
                m_Texts.RemoveAt(0);

                RectTransform endRect = m_Texts[m_Texts.Count-1].gameObject.GetComponent<RectTransform>();
                Vector2 endPos = endRect.anchoredPosition;

                endPos.x = endPos.x + endRect.sizeDelta.x;
                rect.anchoredPosition = endPos;

                Vector2 temp = rect.sizeDelta;
                text.text = m_StringArray[m_CurrentIndex];

                m_CurrentIndex = (m_CurrentIndex +1) % m_StringArray.Length;

                // The width is measured again from preferredWidth because the new string can be
                // longer or shorter than the old one.
                temp.x = text.preferredWidth;
                rect.sizeDelta = temp;
                m_Texts.Add(text);
            }

            // 最後のテキストが端まで来たら新たにテキストを加える
            {
                RectTransform endRect = m_Texts[m_Texts.Count-1].gameObject.GetComponent<RectTransform>();
                Vector2 endPos = endRect.anchoredPosition;

                // Clones are added only while the last label ends inside the area's width, so the
                // row keeps covering the area as labels drift left.
                if (endPos.x + endRect.sizeDelta.x <= m_AreaRectTransform.sizeDelta.x)
                {
                    GameObject obj = GameObject.Instantiate(m_TextBase.gameObject);

                    obj.transform.parent = transform;

                    Text copy = obj.GetComponent<Text>();
                    m_Texts.Add(copy);

                    copy.text = m_StringArray[m_CurrentIndex];

                    m_CurrentIndex = (m_CurrentIndex +1) % m_StringArray.Length;

                    RectTransform copyRect = copy.gameObject.GetComponent<RectTransform>();
                    Vector2 copyPos = new Vector2();

                    copyPos.x = endPos.x + endRect.sizeDelta.x;
                    copyPos.y = 0;

                    copyRect.anchoredPosition = copyPos;

                    Vector2 copySizeDelta = copyRect.sizeDelta;
                    copySizeDelta.x = copy.preferredWidth;
                    copyRect.sizeDelta = copySizeDelta;
                }
            }
        }
    }

    void Setup(string[] strings = null)
    {
        m_isInit = true;
        // A passed-in array replaces the serialized one; m_StringArray must not be empty, since
        // index 0 is read and the index wraps modulo its length.
        if (strings != null) m_StringArray = strings;

        m_AreaRectTransform = GetComponent<RectTransform>();
        float width = m_AreaRectTransform.sizeDelta.x;

        m_CurrentIndex = 0;

        // 最初のエリアを埋める
        do
        {
            Text text=null;
            if (m_Texts.Count == 0) text = m_TextBase;
            else
            {
                GameObject obj = GameObject.Instantiate(m_TextBase.gameObject);
                obj.transform.parent = transform;
                text = obj.GetComponent<Text>();
            }

            m_Texts.Add(text);

            text.text = m_StringArray[m_CurrentIndex];
            RectTransform rect = text.gameObject.GetComponent<RectTransform>();
            Vector2 pos = new Vector2();

            // Places each label right after the previous one: with area width 500 and labels 200,
            // 250 and 100 wide, x is 0, 200 and 450, and width falls to 300, 50 and -50, which
            // ends the loop.
            pos.x = m_AreaRectTransform.sizeDelta.x - width;
            pos.y = 0;
            rect.anchoredPosition = pos;

            Vector2 temp = rect.sizeDelta;
            temp.x = text.preferredWidth;
            rect.sizeDelta = temp;

            width -= text.preferredWidth;

            m_CurrentIndex = (m_CurrentIndex + 1) % m_StringArray.Length;

        } while (width > 0);
    }
}
