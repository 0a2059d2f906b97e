/*
 * Integer grid coordinate on the horizontal plane, built from ints, a world position or
 * SIVectorXZ, and turned back into a Vector3 or "x,y" text.
 */
using System;
using UnityEngine;

[Serializable]
public struct MapEditorMapPoint
{
    public int x;
    public int y;

    public MapEditorMapPoint(int px = 0, int py = 0)
    {
        x = px;
        y = py;
    }

    /// <summary>
    /// World x and z become x and y, and the int cast truncates toward zero, so (2.7, 5, -1.4)
    /// gives (2, -1).
    /// </summary>
    public MapEditorMapPoint(Vector3 v) : this((int)v.x, (int)v.z)
    {
    }

    public MapEditorMapPoint(SIVectorXZ size) : this(size.x, size.z)
    {
    }

    public Vector3 toVector(float yOffset = 0)
    {
        return new Vector3(x, yOffset, y);
    }

    public string mapPointString()
    {
        return $"{x},{y}";
    }
}
