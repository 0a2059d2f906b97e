// The tutorial's weapon pick and the data transfer's password fields: the controls that call their handlers.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class SceneTable
	{
		[Entries]
		static void OutGameTutorial()
		{
			// the pick's page offers the master data's tutorial weapon (a button named after it passes its id); the
			// page after the pick holds its OK button
			Prefab("Prefabs/UI/OutGame/TutorialSelectWeaponWindow", null, root =>
			{
				var window = root.GetComponent<TutorialSelectWeaponWindow>();
				var select = Blanks.Child(root, "SelectRoot").gameObject;
				var after = Blanks.Child(root, "AfterSelectRoot").gameObject;
				Blanks.Set(window, "m_SelectRoot", select);
				Blanks.Set(window, "m_AfterSelectRoot", after);
				Blanks.Set(window, "m_AfterOkButton", Blanks.Add<Button>(after, "AfterOkButton"));
				var db = CResourceManager.Instance.DB;
				int id = db.GetCommonParametersDef().TutorialWeaponId;
				Blanks.Add<Button>(select, db.GetWeaponDef(id).Name).onClick.AddPersistentCall(window, "OnSelectWeapon", id);
			});
			// data transfer: the two password fields are upper-cased as they are typed, as the input screen sends them
			Scene("DataConvert", null, roots =>
			{
				var info = roots[0].GetComponent<CGameInfo_DataConvert>();
				foreach (string name in new[] { "m_PasswordField", "m_PasswordResnter" })
				{
					var field = Blanks.Add<InputField>(roots[0], name.Substring(2));
					field.onValueChanged.AddPersistentCall(info, "InputToUpper", field);
					Blanks.Set(info, name, field);
				}
			});
		}
	}
}
