/// <summary>
/// キル時(襲撃)視点 : プレイヤーを見る.
/// </summary>
public class CCameraMode_KillerLookAt : CCameraMode_PawnLookAt {

    public APawn victimPawn;

    public CCameraMode_KillerLookAt( APawn victim )
    {
        victimPawn = victim; 
    }

    protected override void GetTargetPawnLookAt( out UnityEngine.Vector3 o_vBasePos, out UnityEngine.Vector3 o_vOffset ) {

        // When the attacker is gone, the camera falls back to the victim; ResetCamera also snaps
        // yaw, pitch and fov to their defaults.
        if( m_TargetPawn.IsNull() )
        {
            ResetCamera(victimPawn);
        }

        // プレイヤーの目の位置.
        if( m_TargetPawn is CPlayerPawn) {
            // Players are framed from the head with no extra offset, so CameraLookAtOffset is
            // ignored for them.
            var player = m_TargetPawn as CPlayerPawn;
            o_vBasePos    = player.HeadPosition;
            o_vOffset     = UnityEngine.Vector3.zero;
            return;
        }


        // それ以外.
        base.GetTargetPawnLookAt( out o_vBasePos, out o_vOffset );
    }
}// class CCameraMode_KillerLookAt
