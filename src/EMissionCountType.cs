/// <summary>
/// ミッションのカウント方法 (master data field; no value is named in the code)
/// </summary>
public enum EMissionCountType
{
	None = 0,
}
