using UnityEngine;

/// <summary>
/// IPunObservable.cs のコピー
/// </summary>
public interface IPunObservable
{
    /// <summary>
    /// The same method both writes and reads the stream, depending on whether this client is
    /// sending or receiving.
    /// </summary>
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}
