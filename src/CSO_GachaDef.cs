/*
 * Wraps a CGachaDef in an asset that can be created from the editor menu.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObject/GachaDef", fileName = "GachaDef")]
public class CSO_GachaDef : ScriptableObject
{
    public CGachaDef m_Def;
}
