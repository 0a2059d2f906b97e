/// <summary>
/// ゲーム共通定数
/// </summary>
public static class GameDefine
{
	public const int INVALID_ID = 0;
}
