/*
 * Builds the home scene's event banner carousel from a server response, and opens a shared web
 * view panel for banners, help and info pages. EventBannerCoroutine sorts the banners, keeps up to
 * eight, stores each jump URL in eventBannerData, and then creates one clickable banner per entry
 * once its texture has loaded. A banner click opens the URL at scrollSnap.CurrentIndex, so the
 * list order must match the order of children under content. Each open path pushes a close action
 * onto BackHistoryManager, and the close button wired in SetupEventBanner pops it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

using UnityEngine.Networking;
using static Pb.PBPlayerInfoHomeResp;

public class HomeSceneEventBannerController : MonoBehaviour
{
	[SerializeField]
    Transform content;
	
	[SerializeField]
    GameObject bannerPrefab;


	[SerializeField]
	private CEventInformationParts m_EventInformation;

	[SerializeField]
	private BannerLooperController looper;

	List<EventBannerData> eventBannerData = new List<EventBannerData>();

	void Start()
	{
		eventBannerData.Clear();
	}

	[SerializeField]
	private ScrollSnap scrollSnap;


	public System.Collections.IEnumerator EventBannerCoroutine(Pb.PBPlayerInfoHomeResp bannerResp)
	{
		// Sorts the response's own list in ascending InfoDate order, so the oldest banners come
		// first. For example, dates 300, 100 and 200 become 100, 200 and 300.
		bannerResp.Banners.Sort((x, y) =>{
			return x.InfoDate.CompareTo(y.InfoDate);
		});

		var bannerDownload = new List<BannerDownload>();

		// Clearing the data, the looper and the scroll snap before refilling keeps their indexes
		// aligned when the coroutine runs again.
		eventBannerData.Clear();
		looper.ClearLooper();
		scrollSnap.Clear();
		foreach(var b in bannerResp.Banners)
		{
			var data = new EventBannerData();
			data.m_Banner = null;
			data.m_URL = b.JumpUrl;
			data.m_OpenDate = CSystemManager.UnixTimeToDateTime(b.InfoDate);
			eventBannerData.Add(data);

			bannerDownload.Add(new BannerDownload(b.ImgPath, data));
			looper.AddLooper();

			// The count is checked after adding, so a response with ten banners yields exactly
			// eight entries and eight downloads.
			if(eventBannerData.Count >= 8)
				break;
		}

		CachedWebTexture cached_web_texture_loader = transform
			.GetOrAddComponent<CachedWebTexture>();

		looper.SetValid(0);
		for(int i = 0; i < bannerDownload.Count; i ++)
		{
			var dl = bannerDownload[i];
			var downloadURL = dl.m_DownloadURL;
			Texture2D sprite_texture = null;
			bool texture_received = false;
			cached_web_texture_loader.GetTexture(downloadURL, (tex) => { sprite_texture = tex; texture_received = true; });

			// Waits one frame at a time until the callback has run. A cached texture
			// may arrive inside GetTexture itself, and then no frame is skipped.
			while (!texture_received)
				yield return null;

			// When no texture arrives, m_Banner stays null but a banner is still instantiated, so
			// there is still one child per data entry.
			if (sprite_texture != null)
			dl.m_SetRoot.m_Banner = Sprite.Create(
				sprite_texture,
				new Rect(0, 0, sprite_texture.width, sprite_texture.height),
				Vector2.zero);

	        GameObject banner = Instantiate(bannerPrefab);
			var img = banner.GetComponent<Image>();
			if(img != null)
			{
				img.sprite = dl.m_SetRoot.m_Banner;
			}

			var button = banner.GetComponent<Button>();
			if(button != null)
			{
				// The listener holds no index of its own; openEventWindow resolves the tapped
				// banner from the current snap position.
				button.onClick.AddListener(
					() => 
					{
						openEventWindow();

						BackHistoryManager.Instance.AddAction(() =>
							{
								closeEvenWindow();
							}
						);
					}
				);
			}
            // Passing false keeps the prefab's local layout instead of preserving its world
            // position.
            banner.transform.SetParent(this.content, false);
		}

		// Runs after the loop, so the scroll snap starts only once every banner is parented.
		StartCoroutine(this.scrollSnap.Init());
	}

	
	public void SetupEventBanner()
	{
		eventBannerData.Clear();

		// Popping here removes the action that the open path pushed, keeping back history in step
		// with the panel.
		m_EventInformation.m_CloseButton.onClick.AddListener( ()=> {
			closeEvenWindow();
			BackHistoryManager.Instance.PopAction();
			HomeSceneManager.instance.TryChangeStateBack(false);
		});
	}

	public void openEventWindow()
	{
		m_EventInformation.webViewLabel.text = "ＩＮＦＯ";

		// This works only while CurrentIndex is below eventBannerData.Count.
		var data = eventBannerData[scrollSnap.CurrentIndex];

        m_EventInformation.m_WebView.SetURLWithKey( data.m_URL, string.Empty);
		m_EventInformation.m_Root.SetActive(true);

		// Disables the sleep controller while the panel is shown; closeEvenWindow enables it
		// again.
		CMonoSingleton<HomeSceneSleepController>.Instance.enabled = false;
	}

	public void closeEvenWindow()
	{
		m_EventInformation.m_Root.SetActive(false);
		CMonoSingleton<HomeSceneSleepController>.Instance.enabled = true;
	}

	public bool EnableOpenWindow()
	{
		return m_EventInformation.m_Root.GetActive();
	}

	public void forceShowEvent()
	{
		if(CEventInformationParts.m_IsEnable)
		{
			m_EventInformation.webViewLabel.text = "ＩＮＦＯ";
			// Clears the static flag, so the default page is forced open only once until the flag
			// is set true again.
			CEventInformationParts.m_IsEnable = false;
			m_EventInformation.m_WebView.SetDefaultURL();

			m_EventInformation.m_Root.SetActive(true);
			BackKeyContoroller.Instance.EnableBackKey();
			
			BackHistoryManager.Instance.AddAction(() =>
				{
					closeEvenWindow();
					HomeSceneManager.instance.TryChangeStateBack(false);
				}
			);
		}
		else
		{
			m_EventInformation.m_Root.SetActive(false);
		}
	}

	public void openHelpView()
	{
		m_EventInformation.webViewLabel.text = "ＨＥＬＰ";
        m_EventInformation.m_WebView.URL = CMonoSingleton<CWebRequestManager>.Instance.HelpUrl;

		m_EventInformation.m_Root.SetActive(true);

		BackHistoryManager.Instance.AddAction(() =>
			{
				closeEvenWindow();
				HomeSceneManager.instance.TryChangeStateBack(false);
			}
		);
	}


	public void openDefaultView()
	{

		m_EventInformation.webViewLabel.text = "ＩＮＦＯ";
        m_EventInformation.m_WebView.URL = CMonoSingleton<CWebRequestManager>.Instance.InfomationUrl;

		BackHistoryManager.Instance.AddAction(() =>
			{
				closeEvenWindow();
				HomeSceneManager.instance.TryChangeStateBack(false);
			}
		);

		m_EventInformation.m_Root.SetActive(true);
	}

	public void openRequestView(string requestUrl)
	{
		
		m_EventInformation.webViewLabel.text = "ＩＮＦＯ";
		m_EventInformation.m_WebView.SetURL(requestUrl);

		m_EventInformation.m_Root.SetActive(true);

		BackHistoryManager.Instance.AddAction(() =>
			{
				closeEvenWindow();
				HomeSceneManager.instance.TryChangeStateBack(false);
			}
		);

	}
}
