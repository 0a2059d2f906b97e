/*
 * Turns a held press into repeated clicks: OnMouseDown starts a timer, Update fires the button's
 * onClick once per m_HoldUnit seconds after m_HoldDelay has passed, and OnMouseUp stops it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CUIHoldButton : MonoBehaviour
{
    //ボタンが押された状態なのか
    private bool m_OnDown;
    private float m_PassTime;
    private int m_PassNum;
    [SerializeField]
    private Button m_Button;
    [SerializeField]
    private float m_HoldDelay = 0.5f;
    [SerializeField]
    private float m_HoldUnit = 0.05f;
    private void Awake()
    {
        // Awake replaces whatever was assigned in the inspector with the Button on this same
        // object.
        m_Button = GetComponent<Button>();
    }
    public void Update()
    {
        if (m_OnDown)
        {
            m_PassTime += Time.deltaTime;
            //押しはじめから指定秒数後から動作。※個人的にボタンが押された瞬間がActionなので
            if (m_PassTime >= m_HoldDelay)
            {
                // Counts whole units since the delay. With 0.5 and 0.05 the first repeat fires at
                // 0.55 seconds. At most one repeat fires per frame, even when a long frame spans
                // several units.
                int currentNum = (int)((m_PassTime - m_HoldDelay) / m_HoldUnit);
                if (currentNum > m_PassNum)
                {
                    CallMethod();
                    m_PassNum++;
                }
            }
        }
    }
    protected void CallMethod()
    {
        // A non-interactable button gets no repeats, so disabling the button also stops an ongoing
        // hold.
        if (m_Button != null && m_Button.interactable)
        {
            m_Button.onClick.Invoke();
        }
    }
    public void OnMouseDown()
    {
        m_OnDown = true;
        m_PassTime = 0f;
        m_PassNum = 0;
    }
    public void OnMouseUp()
    {
        m_OnDown = false;
    }
}
