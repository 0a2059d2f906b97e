/*
 * Empty marker attribute placed on SortingLayer's layerName field.
 */
using UnityEngine;

class SortingLayerAttribute : PropertyAttribute
{
}
