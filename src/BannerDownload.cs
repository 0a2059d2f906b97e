/*
 * Pairs a banner download URL with the EventBannerData it fills; the private parameterless
 * constructor forces both values to be supplied.
 */
using UnityEngine;

public class BannerDownload
{
    public EventBannerData m_SetRoot;
    public string m_DownloadURL = string.Empty;

    private BannerDownload() { }
    public BannerDownload(string downloadURL , EventBannerData settingRoot) 
    {
        m_DownloadURL = downloadURL;
        m_SetRoot = settingRoot;
    }
}
