/*
 * Restyles the result intro for anything other than a win. A loss swaps the fog and border sprites
 * and tints the outlines with loseColor. A draw tints the outlines with drawColor and sets the
 * border grayscale to 1. Any other index, including 1, leaves the authored look unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResultWinLoseIntroController : MonoBehaviour
{
	[SerializeField] private Image fog;
	[SerializeField] private Sprite loseFogSprite;
	[SerializeField] private List<Image> border1;
	[SerializeField] private List<Image> border2;
	[SerializeField] private Sprite loseBorderImage1;
	[SerializeField] private Sprite loseBorderImage2;
	[SerializeField] private List<OutlineEx> outlineEXList;
	[SerializeField] private Color loseColor;
	[SerializeField] private Color drawColor;
	[SerializeField] private UIGrayScaleController borderGrayScale;
	
	public void SetState(int winIndex, bool isStory = false)
	{
		switch (winIndex)
		{
			case -1:
				lost();
				break;

			case 0:
				draw();
				break;
		}
	}

	void draw()
	{
		applyEXColor(drawColor);
		applyGrayScaleBorder(1.0f);
	}

	void lost()
	{
		// fog
		fog.sprite = loseFogSprite;

		// border
		for (int i = 0; i < border1.Count; ++i)
		{
			border1[i].sprite = loseBorderImage1;
		}
		for (int i = 0; i < border2.Count; ++i)
		{
			border2[i].sprite = loseBorderImage2;
		}

		applyEXColor(loseColor);
	}

	/// <summary>
	/// Null entries in outlineEXList are skipped rather than stopping the loop.
	/// </summary>
	void applyEXColor(Color col)
	{
		for (int i = 0; i < outlineEXList.Count; ++i)
		{
			if (outlineEXList[i] != null)
			{
				outlineEXList[i].effectColor = col;
			}
		}
	}

	void applyGrayScaleBorder(float gray)
	{
		borderGrayScale.grayScale = gray;
	}
}
