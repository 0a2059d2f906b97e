/*
 * Parents an accessory under the face anchor for AccessoryFace and under the head anchor for any
 * other position, falling back to this object when the anchor is unset, then zeroes its local pose
 * and shows it.
 */
using UnityEngine;

/// <summary>
/// ガチャ演出のアクセサリー置き場: head and face accessories go under their own anchor
/// </summary>
public class AccessaryHolder : MonoBehaviour
{
	[SerializeField] private Transform m_HeadAnchor = null;
	[SerializeField] private Transform m_FaceAnchor = null;

	public void PutAccessary( GameObject i_Accessary, EClothesPosition i_Position )
	{
		if( i_Accessary == null ) return;
		Transform anchor = ( i_Position == EClothesPosition.AccessoryFace ) ? m_FaceAnchor : m_HeadAnchor;
		i_Accessary.transform.SetParent( ( anchor != null ) ? anchor : transform, false );
		i_Accessary.transform.localPosition = Vector3.zero;
		i_Accessary.transform.localRotation = Quaternion.identity;
		i_Accessary.SetActive( true );
	}
}
