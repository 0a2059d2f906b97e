/*
 * Serialized category button that exposes its clothes position and the text of its label, giving
 * an empty string when no label is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectClothesCategoryList : MonoBehaviour
{
	[SerializeField]
	private EClothesPosition position;

	[SerializeField]
	private Text NameText;

	public EClothesPosition ClothesPosition => position;

	private void Awake()
	{
		SetClothesType(position);
	}

	public void SetClothesType(EClothesPosition i_Type)
	{
		position = i_Type;
	}

	public string GetTextName()
	{
		if (NameText == null)
		{
			return string.Empty;
		}
		return NameText.text;
	}
}
