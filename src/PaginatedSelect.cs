/*
 * Page selector with left and right buttons and one dot per page, each dot cloned from a hidden
 * template dot. SetCount rebuilds the dots between the two buttons and clamps the selection. Left,
 * Right and SetPage change currentSelect. RefreshDots then shows only the selected dot's image and
 * passes the index to OnChange.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class PaginatedSelect : CMonoBehaviour
{
	public Button leftButton;
	public Button rightButton;
	public GameObject dot;

	List<GameObject> dots = new List<GameObject>();
	int currentSelect;

	int itemCount;
	public System.Action<int> OnChange;
    public int CurrentSelect {
        get
        {
            return currentSelect;
        }
    }
	void Awake()
	{
		// The template stays hidden; only its clones are shown.
		dot.gameObject.SetActive(false);
		leftButton.onClick.AddListener(() => { Left();});
		rightButton.onClick.AddListener(() => { Right();});
	}

	void Right()
	{
		// On the last page, pressing right does nothing and plays no sound.
		if (currentSelect >= itemCount - 1) 
		{
			return;
		}

		CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
		currentSelect++;
		RefreshDots();
	}

	void Left()
	{
		if (currentSelect == 0) 
		{
			return;
		}
		CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
		currentSelect--;
		RefreshDots();
	}

	void RefreshDots()
	{
		int index = 0;
		foreach (var dot in dots)
		{
			if( index == currentSelect )
			{
				dot.GetComponent<Image>().enabled = true;
			}
			else
			{
				dot.GetComponent<Image>().enabled = false;
			}
			index++;
		}
		if( OnChange != null )
		{
			OnChange(currentSelect);
		}
	}
	public void Hide()
	{
		leftButton.gameObject.SetActive(false);
		rightButton.gameObject.SetActive(false);
	}
	public void SetCount( int count )
	{
		if(count <= 0)
		{
			Hide();
			return;
		}
		leftButton.gameObject.SetActive(true);
		rightButton.gameObject.SetActive(true);

	    // Destroy takes effect later in the frame, so the list is cleared at once to keep old dots
	    // out of RefreshDots.
	    foreach (var dot in dots)
        {
            Destroy(dot);
        }
		dots.Clear();

		itemCount = count;

		int index = 0;
		var parent = dot.transform.parent;

		// Sibling order becomes the left button, then each dot, then the right button. For
		// example, with 3 pages the indices are 0, then 1 to 3, then 4.
		leftButton.transform.SetSiblingIndex(index);
		index++;

		for (int i = 0; i < count; ++i)
		{
			var dotInstance = Instantiate(dot);
			dotInstance.transform.SetParent(parent,false);

			dotInstance.transform.SetSiblingIndex(index);
			dots.Add(dotInstance);
			dotInstance.gameObject.SetActive(true);

			index ++;
		}
		rightButton.transform.SetSiblingIndex(index);

		// currentSelect is kept, but moved back to the last page when it points past the new count.
		currentSelect = Mathf.Min(currentSelect, itemCount - 1);
		RefreshDots();
	}

	public void SetPage(int page)
	{
		// Unlike Left and Right, this plays no sound and uses the index as given. An index that
		// matches no dot leaves every dot image disabled.
		currentSelect = page;
		RefreshDots();
	}
}
