// Stand-in for Unity Standard Assets image effects: camera post effects that keep their settings and draw nothing
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class Bloom : MonoBehaviour { }

	public class ContrastEnhance : MonoBehaviour { }

	public class ScreenOverlay : MonoBehaviour { }

	public class ColorCorrectionLookup : MonoBehaviour
	{
		public string basedOnTempTex = string.Empty;
		Texture2D m_Lut;

		public void Convert(Texture2D temp2DTex, string path)
		{
			m_Lut = temp2DTex;
			basedOnTempTex = path;
		}
	}
}
