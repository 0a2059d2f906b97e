/*
 * Each frame, mirrors the CUserReplicationInfo on the same GameObject into public fields for
 * inspector viewing. It does nothing when that component is absent.
 */
using UnityEngine;

public class Debug_URI : MonoBehaviour
{
    public int Team;
    public int Index;
    public float Rate;
    public EUserState UserState;
	void Update()
    {
        CUserReplicationInfo uri = GetComponent<CUserReplicationInfo>();
        if(uri == null)
        {
            return;
        }
        Rate = uri.URD.UserRate;
        Index = uri.URD.TeamPlayerIndex;
        Team = uri.URD.TeamId;
        UserState = uri.URD.UserState;
    }
}
