using UnityEngine;

public class CUICharacterUpgradeScrollController : AUIScrollController<CUICharacterUpgradeScrollData>
{
#if UNITY_EDITOR
	private void Update()
	{
		if (Input.GetKeyUp(KeyCode.O))
		{
			SortNodesBy((n1, n2) => n1.Data.CharacterDef.Id.CompareTo(n2.Data.CharacterDef.Id));
		}
	}
#endif
}
