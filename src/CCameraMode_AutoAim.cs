/*
 * Camera mode that eases the camera toward a position and look-at point supplied by callbacks and
 * its field of view toward a target, then pulls the camera forward along a raycast when geometry
 * lies in the checked span. OnBecomeActive starts from the previous mode's transform, or the
 * camera's own, takes callbacks and speeds from CActivateParams and places the starting look-at
 * point 3 units ahead. LateUpdate then advances the smoothing each frame.
 */
using UnityEngine;

public class CCameraMode_AutoAim : ACameraMode {
	public class CActivateParams : IActivateParams {
		public System.Func<Vector3> getLookAtTargetPos = null;
		public System.Func<Vector3> getCameraPos = null;
		public APawn ownerPawn = null;

		public float fov = 0.0f;

		public float posInterpSpeed = 0.0f;
		public float fovInterpSpeed = 0.0f;

		/// <summary>
		/// Gives 40 and 10, the same values OnBecomeActive falls back to for zero or negative
		/// settings.
		/// </summary>
		public static CActivateParams Default {
			get {
				var ret = new CActivateParams();
				ret.getLookAtTargetPos = null;
				ret.getCameraPos = null;
				ret.ownerPawn = null;

				ret.fov = 40.0f;
				ret.posInterpSpeed = 10.0f;
				ret.fovInterpSpeed = 10.0f;
				return ret;
			}
		}
	}

    private Vector3 m_vLookAtPos;
    private Vector3 m_vCameraPos;
	private float m_Fov;

	private System.Func<Vector3> m_GetLookAtTargetPos;
	private System.Func<Vector3> m_GetCameraPos;
	private APawn m_OwnerPawn;
	private float m_DesiredFov;
	private float m_PosInterpSpeed;
	private float m_FovInterpSpeed;

    public CCameraMode_AutoAim()
    {
	}

    Vector3 GetDesiredLookAtPos()
    {
        if (m_GetLookAtTargetPos != null)
            return m_GetLookAtTargetPos();

        // Without a look-at callback the target is the world origin.
        return Vector3.zero;
    }

    Vector3 GetDesiredCameraPos()
    {
        if (m_GetCameraPos != null)
            return m_GetCameraPos();

        // Without a position callback the target is the current position, so the camera holds
        // still.
        return CameraTransform.Position;
    }

	public override void OnBecomeActive(ACameraMode i_PrevMode, IActivateParams i_Params)
    {
        if (i_PrevMode != null)
        {
            CameraTransform.CopyFrom(i_PrevMode.CameraTransform);
        }
        else
        {
            CameraTransform.CopyFrom(CameraRef);
        }

		// Params of another type, or null, keep the values from the previous activation; on the
		// first activation those are 0 and the fallbacks below apply.
		CActivateParams param = i_Params as CActivateParams;
		if (param != null) {
			m_GetLookAtTargetPos = param.getLookAtTargetPos;
			m_GetCameraPos = param.getCameraPos;
			m_OwnerPawn = param.ownerPawn;

			m_DesiredFov = param.fov;
			m_PosInterpSpeed = param.posInterpSpeed;
			m_FovInterpSpeed = param.fovInterpSpeed;
		}

		if (m_DesiredFov <= 0.0f)
			m_DesiredFov = 40.0f;

		if (m_PosInterpSpeed <= 0.0f)
			m_PosInterpSpeed = 10.0f;

		if (m_FovInterpSpeed <= 0.0f)
			m_FovInterpSpeed = 10.0f;

		m_vCameraPos = CameraTransform.Position;
        // A point 3 units ahead keeps the first LookRotation aligned with the inherited facing.
        m_vLookAtPos = m_vCameraPos + CameraTransform.Forward * 3.0f;
		m_Fov = CameraTransform.FieldOfView;
	}

    public override void OnBecomeInActive(ACameraMode i_NextMode)
    {
    }

	public override void LateUpdate()
    {
		// 모두 랙스탭 스타일로 가고 있음, 속도는 스트림의 타이밍과는 다름
		// deltaTime의 급작스러운 차이는 튀는 현상 유발
		float lerpRate = Time.deltaTime * m_PosInterpSpeed;
		float fovLerpRate = Time.deltaTime * m_FovInterpSpeed;

        // invalid vec 예외처리
        Vector3 desiredCamPos = GetDesiredCameraPos();
        Vector3 desiredLookPos = GetDesiredLookAtPos();

        // When either target is invalid per IsInvalid, position and look-at hold their last values
        // that frame, while the field of view still eases.
        if (!desiredCamPos.IsInvalid() && !desiredLookPos.IsInvalid()) {
            m_vCameraPos = Vector3.Lerp(m_vCameraPos, GetDesiredCameraPos(), lerpRate);
            m_vLookAtPos = Vector3.Lerp(m_vLookAtPos, GetDesiredLookAtPos(), lerpRate);
        }

		m_Fov = Mathf.Lerp(m_Fov, m_DesiredFov, fovLerpRate);

        CameraTransform.Position = m_vCameraPos;
        CameraTransform.Rotation = Quaternion.LookRotation(m_vLookAtPos - m_vCameraPos);

        // 벽을 보고 카메라 이동하면 래이캐스트를 쏴서 체크해줌
        float distance;
        Vector3 dir = CameraTransform.Position - m_vLookAtPos;

        // With an owner pawn the ray length is the distance from camera to the pawn's
        // AimCenterPosition; otherwise camera to look-at.
        if (m_OwnerPawn != null) {
            Vector3 playerDir = m_OwnerPawn.AimCenterPosition - CameraTransform.Position;
            distance = playerDir.magnitude;
        } else {
            distance = dir.magnitude;
        }

        dir.Normalize();

        // The ray starts distance units toward the look-at side and runs back along dir the same
        // distance, ending at the camera, so the first default or field-object hit along that span
        // becomes the camera position.
        Vector3 from = CameraTransform.Position - dir * distance;

        RaycastHit hit;
        int hitMask = GameDef.LayerMask_Default | GameDef.LayerMask_FieldObject;

        if (Physics.Raycast(from, dir, out hit, distance, hitMask)) {
            CameraTransform.Position = hit.point;
        }

        // Goes through the clamping setter, so the applied value stays within 1 to 180.
        CameraTransform.FieldOfView = m_Fov;
    }
}
