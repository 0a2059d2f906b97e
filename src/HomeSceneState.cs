/*
 * Serializable description of one home scene state: character visibility, which components to
 * show, and character and ring positions. Status buttons hold one and pass it to
 * HomeSceneManager.TryChangeState.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class HomeSceneState
{
	private HomeSceneComponent? _showComponent = null;

	[SerializeField] private bool _characterVisible = true;
	public bool characterVisible
	{
		get
		{
			return _characterVisible;
		}
		set
		{
			_characterVisible = value;
		}
	}

	[SerializeField] private List<HomeSceneComponent> showComponentList;
	/// <summary>
	/// Flags are combined with bitwise OR from showComponentList on the first read and then cached,
	/// so entries added later through SetShowComponentList do not change the returned value.
	/// </summary>
	public HomeSceneComponent showComponent
	{
		get
		{
			if(_showComponent == null)
			{
				_showComponent = HomeSceneComponent.None;
				showComponentList.ForEach(x => _showComponent |= x);
			}

			return (HomeSceneComponent)_showComponent;
		}
	}

	[SerializeField] bool useCharacterPosition;
	public bool UseCharacterPosition
	{
		get
		{
			return useCharacterPosition;
		}

		set
		{
			useCharacterPosition = value;
		}
	}

	[SerializeField] Vector3 characterPosition;
	public Vector3 CharacterPosition
	{
		get
		{
			return characterPosition;
		}
		set
		{
			characterPosition = value;
		}
	}

	[SerializeField] Vector3 ringPosition;
	public Vector3 RingPosition
	{
		get
		{
			return ringPosition;
		}
		set
		{
			ringPosition = value;
		}
	}

	/// <summary>
	/// Returns true for any non-null HomeSceneState whatever its fields hold, and false for null or
	/// other types.
	/// </summary>
	public override bool Equals(object obj)
	{
		var Original = obj as HomeSceneState;
		if(Original == null)
		{
			return false;
		}

		bool conditionIsSame = true;

		return conditionIsSame;
	}

	public override int GetHashCode()
	{
		return base.GetHashCode();
	}

	public void SetCharacterPosition(Vector3 position) 
	{
		characterPosition = position;
	}

	public void SetShowComponentList(HomeSceneComponent inComponent)
	{
		// Creates the list on first use, so a state built in code can be filled without an
		// inspector-made list.
		if(this.showComponentList == null)
		{
			showComponentList = new List<HomeSceneComponent>();
		}
		this.showComponentList.Add(inComponent);
	}
}
