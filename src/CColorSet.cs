/*
 * Stores named colors and turns them into hex strings or rich-text color tags. GetColorTag calls
 * GetColorHex, which calls GetColor, so an unknown name falls back to white at every level.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CColorSetRecord
{
	public string m_Name;
	public Color m_Color;
}

public class CColorSet : ScriptableObject
{
    public List<CColorSetRecord> m_ColorSet;

    public Color GetColor(string name)
    {
        CColorSetRecord matchingColor = m_ColorSet.Find((CColorSetRecord r)=>{return r.m_Name == name;});
        if (matchingColor == null)
        {
            return Color.white;
        }

        return matchingColor.m_Color;
    }

    public string GetColorHex(string name)
    {
        return ColorToHex(GetColor(name));
    }

    public string GetColorTag(string name, string text)
    {
        return ("<color=#"+GetColorHex(name)+">")+text+"</color>";
    }

    public static string ColorToHex(Color color)
    {
        // Each channel is scaled to 0–255, truncated, and printed as two uppercase hex digits in
        // RGBA order. For example, (1, 0.5, 0, 1) gives FF7F00FF, because 0.5 × 255 = 127.5
        // truncates to 127 (7F).
        return string.Format("{0,0:X2}{1,0:X2}{2,0:X2}{3,0:X2}", 
            (int)(color.r * 255), (int)(color.g * 255), (int)(color.b * 255), (int)(color.a * 255));
    }
}
