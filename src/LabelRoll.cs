/*
 * Reveals m_FinalText one character at a time while the unrevealed places show random digits.
 * Start runs the UpdateText coroutine, which loops in steps of m_DelayTime / m_RollCount seconds,
 * reveals one more character every m_RollCount steps, and writes the final text when done. Toggle
 * callbacks choose prefix or suffix reveal and full-width or single-digit filler.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LabelRoll : MonoBehaviour {

    [SerializeField] string m_FinalText;
    [SerializeField] int m_TextLen;
    [SerializeField] int m_RollCount = 10;
    [SerializeField] float m_DelayTime = 1;
    
    Text m_Text;
    int m_CurrentRollCount;
    string m_CurrentText;

    string m_RollChara = "0123456789";
    bool m_isAllDisp = true;
    bool m_isLeft = true;

    void Awake()
    {
        m_Text = GetComponent<Text>();
        m_Text.text = string.Empty;

        if(m_TextLen < m_FinalText.Length)
        {
            m_TextLen = m_FinalText.Length;
        }

        m_CurrentText = string.Empty;
        // With this start value the first character appears after 30 steps; later ones come every
        // m_RollCount steps.
        m_CurrentRollCount = 30;
    }

	void Start ()
    {
        StartCoroutine(UpdateText());
	}

	void Update () {

	}

    IEnumerator UpdateText()
    {
        while(m_CurrentText.Length < m_FinalText.Length)
        {
            m_CurrentRollCount --;

            if(m_CurrentRollCount <= 0)
            {
                m_CurrentRollCount = m_RollCount;

                if(m_isLeft)
                {
                    m_CurrentText = m_FinalText.Substring(0,m_CurrentText.Length + 1);
                }
                else
                {
                    // Right mode reveals a growing suffix: for "123", revealed lengths 0 and 1
                    // give Substring(2,1) "3" and then Substring(1,2) "23".
                    m_CurrentText = m_FinalText.Substring(m_FinalText.Length - 1 - m_CurrentText.Length,m_CurrentText.Length + 1);
                }
            }

            string temp = m_CurrentText;

            if(m_isAllDisp)
            {
                // Pads with random digits up to m_TextLen: "123" with m_TextLen 5 and one revealed
                // character shows "1" plus four digits.
                for (int i = m_CurrentText.Length; i < m_TextLen; i++)
                {
                    if(m_isLeft)
                    {
                        temp += m_RollChara.Substring(UnityEngine.Random.Range(0,m_RollChara.Length-1), 1);
                    }
                    else
                    {
                        temp = m_RollChara.Substring(UnityEngine.Random.Range(0,m_RollChara.Length-1), 1) + temp;
                    }
                }
            }
            else
            {
                if(m_isLeft)
                {
                    temp += m_RollChara.Substring(UnityEngine.Random.Range(0,m_RollChara.Length-1), 1);
                }
                else
                {
                    // Pads to full width but wraps every digit except the one beside the revealed
                    // text in a fully transparent rich-text color tag, so one rolling digit shows
                    // while the width stays fixed; tags are added only if the loop ran.
                    bool isEditor = true;
                    for (int i = m_CurrentText.Length; i < m_TextLen; i++)
                    {
                        temp = m_RollChara.Substring(UnityEngine.Random.Range(0,m_RollChara.Length-1), 1) + temp;
                        if(isEditor)
                        {   
                            temp = "</color>" + temp;
                            isEditor = false;
                        }
                    }

                    if(!isEditor)
                    {
                        temp = "<color=#00000000>" + temp;
                    }

                }
            }

            m_Text.text = temp;
            // m_DelayTime 1 and m_RollCount 10 give 0.1-second steps, so one character is revealed
            // per second.
            yield return new WaitForSeconds(m_DelayTime/m_RollCount);
        }

        m_Text.text = m_FinalText;
    }

    public void Restart()
    {
        m_Text = GetComponent<Text>();
        m_Text.text = string.Empty;
        m_CurrentText = string.Empty;

        m_CurrentRollCount = 30;

        StartCoroutine(UpdateText());
    }

    public void IsAllDisp(Toggle toggle)
    {
        m_isAllDisp = toggle.isOn;
    }

     public void IsLeft(Toggle toggle)
    {
        m_isLeft = toggle.isOn;
    }
}
