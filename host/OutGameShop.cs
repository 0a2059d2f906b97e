// The table's shop windows beyond the home entries: the repair window that the upgrade room loads by path, the
// gold list's row template.
using UnityEngine;

namespace Host
{
	public static partial class SceneTable
	{
		[Entries]
		static void OutGameShop()
		{
			Prefab("Prefabs/UI/OutGame/WeaponRepairWindow", new[] { "WeaponRepairWindow" }, root => root.AddComponent<RectTransform>());
		}
	}
}
