/*
 * Wraps a CFieldObjectDef in an asset that can be created from the editor menu.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObject/FieldObjectDef", fileName = "FieldObjectDef")]
public class CSO_FieldObjectDef : ScriptableObject
{
    public CFieldObjectDef m_Def;
}
