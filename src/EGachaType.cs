/// <summary>
/// ガチャ種類 (numbers of PBGachaMachineResp.GachaMachineType)
/// </summary>
public enum EGachaType
{
	LIMITED = 0,
	WEAPON = 1,
	COSTUME = 2,
}
