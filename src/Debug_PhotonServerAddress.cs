/*
 * Debug-only label showing the Photon server address while connected to the master server, and
 * "Disconnected" before that and after a disconnect.
 */
using UnityEngine;
using UnityEngine.UI;

public class Debug_PhotonServerAddress : DebugOnly
{
    Text outputText;
    void Awake()
    {
        // Runs DebugOnly.Awake first, which destroys the object outside debug builds.
        base.Awake();
        outputText = GetComponentInChildren<Text>(true);

        outputText.text = "Disconnected";
    }

    void OnConnectedToMaster()
    {
        outputText.text = PhotonNetwork.ServerAddress;
    }

    void OnDisconnectedFromPhoton()
    {
        outputText.text = "Disconnected";
    }
}
