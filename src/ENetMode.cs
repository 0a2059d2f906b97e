public enum ENetMode
{
    /// <summary>
    /// Standalone is the zero default, meaning play with no network binding.
    /// </summary>
    Standalone,     //  PhotonNonbinding
    DedicatedServer,//  非対応
    ListenServer,   //  PhotonMaster
    Client,         //  PhotonSlave
}
