/*
 * Returns the GameObject of the nearest MapEditorGameObject on this object or its parents.
 */
using UnityEngine;

public class MapEditorModelRedirector : MonoBehaviour
{
    public GameObject findFieldGameObject()
    {
        return GetComponentInParent<MapEditorGameObject>().gameObject;
    }
}
