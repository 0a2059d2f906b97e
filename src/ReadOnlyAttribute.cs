/*
 * Empty marker attribute deriving from Unity's PropertyAttribute; carries no data.
 */
using UnityEngine;

public class ReadOnlyAttribute : PropertyAttribute {
}
