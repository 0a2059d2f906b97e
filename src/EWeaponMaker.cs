/// <summary>
/// 武器メーカー: Natural is the belonging id of the default (汎用) weapon in CResourceManager.DefaultWeaponDictionary
/// </summary>
public enum EWeaponMaker : long
{
	Natural = -2,
}
