/*
 * Edit-mode component that MapEditorModelRedirector finds on an object or its parents.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MapEditorGameObject : MonoBehaviour
{
}
