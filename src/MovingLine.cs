/*
 * Scrolls a layout row sideways by speed units per frame and wraps it every image width plus
 * spacing. For example, width 100 and spacing 10 give a threshold of 110, so x of 109.5 plus 1.5
 * wraps to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class MovingLine : MonoBehaviour
{
	[SerializeField]
	RectTransform rectTransform;
	[SerializeField]
	HorizontalLayoutGroup layoutGroup;
	[SerializeField]
	RectTransform imageTransform;
	
	[SerializeField]
	float speed = 1.5f;
	
	void LateUpdate()
	{
		float threshold = imageTransform.rect.width + layoutGroup.spacing;

		var position = rectTransform.anchoredPosition;
		
		position.x = (position.x + speed) % threshold;
		rectTransform.anchoredPosition = position;
	}
}
