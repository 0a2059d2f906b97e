/*
 * Evaluates a Catmull-Rom curve through stored control points by one parameter clamped to 0..1;
 * fewer than four points give zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class CCatmullRomSplineTest
{
    List<Vector3> m_PointList = new List<Vector3>();

    public void AddControlPoint(Vector3 i_vPos)
    {
        m_PointList.Add(i_vPos);
    }

    public void ClearControlPoint()
    {
        m_PointList.Clear();
    }

    public Vector3 GetPosition(float i_T)
    {
        if (m_PointList.Count < 4)
        {
            return Vector3.zero;
        }

        float tVal = Mathf.Clamp01(i_T);
        // Four consecutive points make one section spanning their middle two: 6 points give 3
        // sections of k = 1/3, and t = 0.5 picks section 1 with u = 0.5.
        int numSections = m_PointList.Count - 3;
        float k = 1.0f / numSections;
        int currPt = (int)(tVal / k);
           
        float u;
        if (currPt < numSections)
        {
            u = (tVal - k * currPt) / k;
        }
        else
        {
            // Only t = 1 reaches here; it ends the curve at the second-to-last point.
            currPt = numSections - 1;
            u = 1.0f;
        }

        return CatmullRom(m_PointList[currPt], m_PointList[currPt + 1], m_PointList[currPt + 2], m_PointList[currPt + 3], u);
    }

    // Catmull-Romスプライン補間
    static Vector3 CatmullRom(Vector3 i_vP0, Vector3 i_vP1, Vector3 i_vP2, Vector3 i_vP3, float i_T)
    {
        Vector3 vM1 = 0.5f * (i_vP2 - i_vP0);
        Vector3 vM2 = 0.5f * (i_vP3 - i_vP1);

        return (2 * i_vP1 - 2 * i_vP2 + vM1 + vM2) * i_T * i_T * i_T + (-3 * i_vP1 + 3 * i_vP2 - 2 * vM1 - vM2) * i_T * i_T + vM1 * i_T + i_vP1;
    }
}
