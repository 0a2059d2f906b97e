/*
 * Shows or hides the shop's category list through its animator, and marks the node of a chosen
 * category. SetActive starts an intro or exit coroutine, and each ends in setActiveObject, which
 * toggles the title and nodes only while isOpen still matches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ショップのカテゴリリスト
/// </summary>
public class ShopCategoryList : MonoBehaviour
{
    [SerializeField]
    private GameObject TitleObject;

    [SerializeField]
    private List<ShopCategoryListNode> nodeList;

	[SerializeField]
	private Animator PlayAnimator;

	private bool isOpen = false;

	[SerializeField]
	private float closeTime = 0.6f;

	public void SetActive(bool isActive)
	{
		if (isActive == this.isOpen) return;

		// A close request on an inactive GameObject returns without changing isOpen.
		if( !gameObject.activeSelf )
		{
			if ( isActive ) {
				this.gameObject.SetActive(true);
            }
			else { return; }
        }

		this.isOpen = isActive;

		if ( isActive )
        {
			StartCoroutine(this.openCroutine());
        }
        else
        {
			StartCoroutine(this.closeCroutine());
        }
	}

	private IEnumerator closeCroutine( )
    {
		this.PlayAnimator.Play(GameDef.ExitSubSceneAnimationName);
		// If SetActive(true) arrives within closeTime, isOpen is true again and setActiveObject
		// changes nothing.
		yield return new WaitForSeconds(this.closeTime);
		this.setActiveObject(false);
    }

	private IEnumerator openCroutine( )
    {
		this.PlayAnimator.Play(GameDef.IntroSubSceneAnimationName);
		yield return new WaitForEndOfFrame();
		this.setActiveObject(true);
    }


	private void setActiveObject(bool isActive)
    {
		if (isActive != this.isOpen) return;

		if (this.TitleObject != null) { this.TitleObject.SetActive(isActive); }

		foreach( var node in this.nodeList)
        {
			node.gameObject.SetActive(isActive);
        }
    }

	public void PickUpNode(ShopTopWindow.ShopCategory pickupCategory)
    {
		foreach ( var node in this.nodeList)
        {
			node.SetPickUp(node.NodeCategory == pickupCategory);
        }
    }

}
