/// <summary>
/// ガチャを引くのに必要な通貨の種類 (numbers of PBGachaMachineResp.GachaPriceType)
/// </summary>
public enum EGachaPriceType
{
	MEDAL = 0,
	GOLD = 1,
	TICKET = 2,
	FREE = 3,
}
