/*
 * Serializable holder for a map's size in grid points and three floor objects assigned in the
 * inspector. Code can replace the size, but the floors only have getters.
 */
using UnityEngine;

[System.Serializable]
public class MapEditorMapInfo
{
    [SerializeField]
    private MapEditorMapPoint m_mapSize;
    
    [SerializeField]
    private GameObject m_playerFloor;
    
    [SerializeField]
    private GameObject m_brightenFloor;
    
    [SerializeField]
    private GameObject m_enemyFloor;

    /// <summary>
    /// MapEditorMapPoint is a struct, so the getter returns a copy; changing its x or y leaves the
    /// stored size unchanged unless the whole value is assigned back.
    /// </summary>
    public MapEditorMapPoint MapSize
    {
        get => m_mapSize;
        set => m_mapSize = value;
    }
    
    public GameObject PlayerFloor
    {
        get => m_playerFloor;
    }
    public GameObject BrightenFloor
    {
        get => m_brightenFloor;
    }
    public GameObject EnemyFloor
    {
        get => m_enemyFloor;
    }

}
