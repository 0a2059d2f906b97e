/*
 * Switches a grid cell's mesh material among normal, hover and area materials set in the
 * inspector. Nothing tracks the state, so whichever method is called last decides the material
 * shown.
 */
using UnityEngine;

public class MapEditorGrid : MonoBehaviour
{
    [SerializeField] private MeshRenderer gridMeshRenderer;
    [SerializeField] private Material normalMaterial;
    [SerializeField] private Material hoverMaterial;
    [SerializeField] private Material areaGrid;

    public void OnHover()
    {
        gridMeshRenderer.material = hoverMaterial;
    }

    public void OnUnHover()
    {
        gridMeshRenderer.material = normalMaterial;
    }

    public void OnAreaGrid()
    {
        gridMeshRenderer.material = areaGrid;
    }
}
