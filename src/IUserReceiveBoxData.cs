using System;

/// <summary>
/// Received message keyed by a Guid, with receive and expiry dates, a title, a message, and items
/// read by index alongside ItemCount.
/// </summary>
public interface IUserReceiveBoxData
{
    Guid Id { get; }
    DateTime ReceiveDate { get; }
    DateTime ExpireDate { get; }

    string Title { get; }
    string Message { get; }

    int ItemCount { get; }

    IReceiveBoxItem GetItem(int i_Index);
}
