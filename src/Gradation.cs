/*
 * Mesh effect for any UI Graphic that blends each vertex color toward a chosen color according to
 * the vertex's position. It works along y when m_Vert is set and along x otherwise. Vertices at
 * the low end keep their own color, and those at the high end take the chosen color fully.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Adds a gradient to a Graphic.
/// </summary>
/// <remarks>
/// This effect will work with anything that derives from Graphic.
/// It can be added to an existing Text or Image component, without any other additional component required.
/// </remarks>

[AddComponentMenu("UI/Effects/Gradient Color")] // メニュー

[RequireComponent(typeof(Graphic))]
public class Gradation : BaseMeshEffect
{
    [SerializeField]
    private UnityEngine.Color color = Color.white;
    [SerializeField]
    private bool m_Vert = true;


    public override void ModifyMesh(VertexHelper vHelper)
    {
        if (!IsActive())
        {
            return;
        }

        List<UIVertex> vertexList = new List<UIVertex>();
        vHelper.GetUIVertexStream(vertexList);

        // The bounds start at opposite extremes so the first vertex sets both. The horizontal
        // branch reuses these two variables for x.
        float bottomY = float.MaxValue;
        float topY = float.MinValue;

        //汎用化のため、縦方向の凹凸にも対応させる。
        if (m_Vert)
        {
            foreach (var v in vertexList)
            {
                {
                    var tmp = v;
                    bottomY = Mathf.Min(bottomY, tmp.position.y);
                    topY = Mathf.Max(topY, tmp.position.y);

                }
            }

            for (int i = 0; i < vertexList.Count; i++)
            {
                var vt = vertexList[i];
                // The blend factor is the vertex's share of the span. With bottomY 0 and topY 100,
                // a vertex at y 25 moves a quarter of the way from its own color to the gradient
                // color.
                vt.color = Color32.Lerp(vt.color, color, (vt.position.y - bottomY) / (topY - bottomY));
                vertexList[i] = vt;
            }
        }
        else
        {
            foreach (var v in vertexList)
            {
                {
                    var tmp = v;
                    bottomY = Mathf.Min(bottomY, tmp.position.x);
                    topY = Mathf.Max(topY, tmp.position.x);

                }
            }
            for (int i = 0; i < vertexList.Count; i++)
            {
                var vt = vertexList[i];
                vt.color = Color32.Lerp(vt.color, color, (vt.position.x - bottomY) / (topY - bottomY));
                vertexList[i] = vt;
            }
        }
        // The edited list is a triangle stream, so it is written back with
        // AddUIVertexTriangleStream after the helper is cleared.
        vHelper.Clear();
        vHelper.AddUIVertexTriangleStream(vertexList);
    }
}
