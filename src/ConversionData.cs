/*
 * Serializable holder for one URL string, kept in a Unity-serialized private field and exposed for
 * reading and replacing through the Url property.
 */
using System;


#pragma warning disable 0618
#pragma warning disable 0649
/// <summary>
/// Fox conversion.
/// </summary>
[Serializable]
public class ConversionData {
	#region Unity管理変数

	[UnityEngine.SerializeField]
	private string url;

	#endregion

	#region 変数

	public string Url {
		set { url = value; }
		get { return url; }
	}

	#endregion

	// コンストラクタ
	public ConversionData (string url )
	{
		this.url = url;
	}
}
#pragma warning restore 0649
#pragma warning restore 0618
