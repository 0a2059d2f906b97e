/// <summary>
/// デバッグログの分類。CDebugManagerが分類毎に出力の種類を切り替える(値は配列の添字)
/// </summary>
public enum ELogCategory
{
	Default,
	Network,
}
