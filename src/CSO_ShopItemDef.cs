#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

// ショップ情報 

[CreateAssetMenu(menuName = "ScriptableObject/ShopItemDef", fileName = "ShopItemDef")]
public class CSO_ShopItemDef : ScriptableObject
{
	public CShopItemDef m_Def;
}
