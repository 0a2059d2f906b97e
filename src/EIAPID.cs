/// <summary>
/// In-app purchase item ids of the local shop list (CShopGold_ListUnit "apiid").
/// </summary>
public enum EIAPID
{
    UNKNOWN = 0,
}
