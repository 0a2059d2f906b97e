// システムSEのキュー参照キー(CAdxManager.PlaySysSE(string)でキューIDに引く)
public struct SYSSEID
{
	/// <summary>
	/// Being const, its text is compiled into each caller that uses it.
	/// </summary>
	public const string CharacterOpen = "CharacterOpen";
}
