/*
 * Loads a texture by resource name, through resourceSource when set or the resource manager
 * otherwise, and puts it on the RawImage.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// RawImage のテクスチャをリソース名で差し替える (i_Count above 0 picks the numbered image: name + count)
/// </summary>
[RequireComponent(typeof(RawImage))]
public class CRawImageSwitcher : MonoBehaviour
{
	public CResourceSource.LoadProgressObserver resourceSource { get; set; }

	public void Replace( string i_ResFileName, uint i_Count )
	{
		// Name "icon" with count 3 loads "icon3"; count 0 loads "icon".
		string path = ( i_Count > 0 ) ? i_ResFileName + i_Count : i_ResFileName;
		Texture tex = ( resourceSource != null ) ? resourceSource.Load<Texture>( path ) : CMonoSingleton<CResourceManager>.Instance.Load<Texture>( path );
		if( tex != null ) GetComponent<RawImage>().texture = tex;
	}
}
