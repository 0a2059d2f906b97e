/*
 * Serializable set of panel, close button, web view and label references; the static m_IsEnable
 * flag is shared by every instance.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[Serializable]
public class CEventInformationParts
{
    public GameObject m_Root;
    public Button m_CloseButton;
    public PlatformWebView m_WebView;
    public static bool m_IsEnable = true;
    public Text webViewLabel;
}
