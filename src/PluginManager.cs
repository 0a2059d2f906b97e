/*
 * Starts the Partytrack library once, when the component starts, with the app ID and key
 * constants. Update does nothing.
 */
using UnityEngine;

public class PluginManager : MonoBehaviour 
{
    private const int PARTYTRACK_APP_ID = 0;		// パーティトラック アプリID
    private const string PARTYTRACK_APP_KEY = "YOUR_PARTYTRACK_APP_KEY";     // パーティトラック キー


	void Start () 
	{
        Partytrack.start(PARTYTRACK_APP_ID, PARTYTRACK_APP_KEY);

    }
	
	void Update () 
	{
	}
}
