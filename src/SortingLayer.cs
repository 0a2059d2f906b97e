/*
 * Applies a sorting layer name and order to every Renderer on its GameObject, both at Awake and
 * whenever the values change in the Inspector; ExecuteInEditMode makes Awake run in the editor
 * too. The public properties store a value and push it to those renderers.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Renderer))]
public class SortingLayer : MonoBehaviour
{
    [SerializeField]
    [SortingLayer] private string layerName = "Default";
    [SerializeField]
    private int orderInLayer = 0;

    private Renderer _renderer;

    private void Awake()
    {
        LayerName = layerName;
        OrderInLayer = orderInLayer;
    }

    private void OnValidate()
    {
        LayerName = layerName;
        OrderInLayer = orderInLayer;
    }

    public string LayerName
    {
        get { return layerName; }
        set
        {
            layerName = value;
            foreach (var r in GetComponents<Renderer>())
            {
                r.sortingLayerName = layerName;
            }
        }
    }

    public int OrderInLayer
    {
        get { return orderInLayer; }
        set
        {
            orderInLayer = value;
            foreach (var r in GetComponents<Renderer>())
            {
                r.sortingOrder = orderInLayer;
            }
        }
    }
}
