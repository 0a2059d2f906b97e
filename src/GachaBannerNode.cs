/*
 * Shows a GachaBannerData's banner image, loaded asynchronously, and keeps the banner's priority.
 */
using UnityEngine;
using UnityEngine.UI;

public class GachaBannerNode : MonoBehaviour {
	[SerializeField]
	Image banner;	

	public int Priority{get;private set;}

	public void SetData(GachaBannerData data)
	{
		Priority = data.Prioryty;
		CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(data.BannerPath, banner, false);
	}
}
