/// <summary>
/// Gacha ticket id together with a count.
/// </summary>
public interface IUserGachaTicketData
{
    int GachaTicketId           { get; }
    int Count                   { get; }

}
