// Stand-in for JBooth VertexPainterPro's VertexInstanceStream: per-instance vertex colours kept on the component
using UnityEngine;

namespace JBooth.VertexPainterPro
{
	public class VertexInstanceStream : MonoBehaviour
	{
		public Color[] colors;
	}
}
