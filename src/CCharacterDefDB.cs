/// <summary>
/// キャラクター定義DBの定数 (CDataBase.CharacterTypeToId gives 0 for "not found")
/// </summary>
public static class CCharacterDefDB
{
	public const int InvalidCharacterId = 0;
}
