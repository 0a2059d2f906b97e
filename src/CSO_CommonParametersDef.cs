/*
 * Wraps a CCommonParametersDef in an asset that can be created from the editor menu.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObject/CommonParametersDef", fileName = "CommonParametersDef")]
public class CSO_CommonParametersDef : ScriptableObject
{
    public CCommonParametersDef m_Def;
}
