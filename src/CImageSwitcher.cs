using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Image の絵をリソース名で差し替える
/// </summary>
[RequireComponent(typeof(Image))]
public class CImageSwitcher : MonoBehaviour
{
	public CResourceSource.LoadProgressObserver resourceSource { get; set; }

	/// <summary>
	/// A name that does not load leaves the current sprite.
	/// </summary>
	public void Replace( string i_ResFileName )
	{
		Sprite sp = ( resourceSource != null ) ? resourceSource.Load<Sprite>( i_ResFileName ) : CMonoSingleton<CResourceManager>.Instance.Load<Sprite>( i_ResFileName );
		if( sp != null ) GetComponent<Image>().sprite = sp;
	}
}
