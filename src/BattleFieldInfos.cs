/*
 * Asset data listing battle fields, each with an id, display name and anchored position.
 */
using System;
using UnityEngine;

[Serializable]
public class BattleFieldInfo
{
    public int m_ID;
    public string m_Name;
    public Vector2 m_Pos;
}

public class BattleFieldInfos : ScriptableObject
{
    public BattleFieldInfo[] m_BattleFieldInfos = null;
}
