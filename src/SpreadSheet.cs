// マスターデータ由来の定数
public static class SpreadSheet
{
	/// <summary>
	/// Nested so callers write SpreadSheet.BGM_ID.REULT; it holds only this one value.
	/// </summary>
	public static class BGM_ID
	{
		// リザルトBGM(CGameInfo_ResultBaseがCAdxManager.eBGM.system06として流すもの)
		public const int REULT = CAdxManager.eBGM.system06;
	}
}
