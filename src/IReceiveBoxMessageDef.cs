/// <summary>
/// Message template with a title, message text, expiration in days, and items read by index
/// alongside ItemCount.
/// </summary>
public interface IReceiveBoxMessageDef
{
    int Id { get; }
    int ExpirationDays { get; }

    string Title { get; }
    string Message { get; }

    int ItemCount { get; }

    IReceiveBoxItem GetItem(int i_Index);
}
