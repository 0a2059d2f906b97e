/*
 * Holds a loaded banner sprite, its open and close dates, and its target URL.
 */
using UnityEngine;
using System;

public class EventBannerData
{
    public Sprite m_Banner;
    public DateTime m_OpenDate;
    public DateTime m_CloseDate;
    public string m_URL = string.Empty;
}
