/*
 * Orbit camera for the map editor: it keeps a look-at point, a distance and yaw, pitch and roll
 * angles, and each LateUpdate rebuilds the camera position and rotation from them. Callers feed
 * input through the delta properties, or set TargetLookAtPos and DesiredYaw, which restart timed
 * interpolations. OnBecomeActive loads starting values from a CActivateParams. Set places the
 * camera directly and freezes updates until Restore is called. The Ortho subclass differs only in
 * its fallback parameters.
 */
using UnityEngine;

public class CCameraMode_MapEditor : ACameraMode
{
	/// <summary>
	/// Tuning values for one activation; ActiveParams uses the constructor's fallback until
	/// OnBecomeActive stores a passed instance.
	/// </summary>
	[System.Serializable]
	public class CActivateParams : IActivateParams
	{
		public float	defaultYaw;		//初期Yaw
		public float	defaultPitch;	//初期Pitch
		public float	defaultFov;		//初期視野
		public float	defaultDistance;//初期距離
		public float	minDistance;	//距離最小値
		public float	maxDistance;	//距離最大値
		public float	minPitch;		//Pitch最小値
		public float	maxPitch;		//Pitch最大値
		public float	moveInterpTime;	//移動震度限界時間
		public float	rotInterpTime;	//回転震度限界時間
		public bool		orthographic;	//並行投影で描画

		/// <summary>
		/// Builds a new instance on every get, so a caller can edit the result without changing
		/// later defaults.
		/// </summary>
		static public CActivateParams Default
		{
			get {
				CCameraMode_MapEditor.CActivateParams prm = new CCameraMode_MapEditor.CActivateParams();
				prm.defaultYaw		= 315.0f;
				prm.defaultPitch	= 40.0f;
				prm.defaultFov		= 40.0f;
				prm.defaultDistance	= 40.0f;
				prm.minDistance		= 10.0f;
				prm.maxDistance		= 40.0f;
				prm.minPitch		= 10.0f;
				prm.maxPitch		= 80.0f;
				prm.moveInterpTime	= 1.0f;
				prm.rotInterpTime	= 1.0f;
				prm.orthographic	= false;
				return prm;
			}
		}

		static public CActivateParams DefaultOrtho
		{
			get { 
				CCameraMode_MapEditor.CActivateParams prm = new CCameraMode_MapEditor.CActivateParams();
				// Replaces the instance with Default's values and only turns on orthographic.
				prm = Default;
				prm.orthographic = true;
				return prm;
			}
		}
	};

	/// <summary>
	/// m_DefaultParams is the fallback set by the constructor; m_Params stays null until
	/// OnBecomeActive accepts parameters.
	/// </summary>
	protected CActivateParams m_DefaultParams = null;
	protected CActivateParams m_Params = null;

	protected float m_Yaw = 0.0f;		//Yaw値
	protected float m_Pitch = 0f;		//Pitch値
	protected float m_Roll = 0f;		//Roll値
	protected float m_DesiredYaw = 0.0f;
	protected float m_DesiredPitch = 0f;
	/// <summary>
	/// Elapsed seconds of the move and rotation interpolations; resetting to 0 restarts them, and
	/// once past the configured time LateUpdate snaps to the target.
	/// </summary>
	protected float m_CurrentMoveInterpTime = 0.0f;
	protected float m_CurrentRotInterpTime = 0.0f;
	protected Vector3 m_LookAtPos = Vector3.zero;
	protected Vector3 m_TargetLookAtPos = Vector3.zero;
	protected float m_Distance = 0.0f;
	private bool m_bTakeShot = false;	//スクリーンショット中

	public CCameraMode_MapEditor()
	{
		m_DefaultParams = CActivateParams.Default;
	}

	//Yaw値の取得
	public float Yaw {
		get { return m_Yaw; }
	}

	//Pitch値の取得
	public float Pitch {
		get { return m_Pitch; }
	}

	//Roll値の取得
	public float Roll {
		get { return m_Roll; }
	}

	//Yaw値の設定と取得
	public float DesiredYaw {
		get { return m_DesiredYaw; }
		set {
			m_DesiredYaw = value;
			StartRotInterp ();
		}
	}

	//Pitch値の設定と取得
	public float DesiredPitch {
		get { return m_DesiredPitch; }
		// Unlike DesiredYaw this starts no interpolation; LateUpdate clamps the pitch and applies
		// it in the same frame.
		set { m_DesiredPitch = value; }
	}

	//カメラとの距離
	public float Distance {
		get { return m_Distance; }
	}

	//注視点座標
	public Vector3 LookAtPos {
		get { return m_LookAtPos; }
	}

	public Vector3 TargetLookAtPos
	{
		get
		{
			return m_TargetLookAtPos;
		}
		set
		{
			m_TargetLookAtPos = value;
			StartMoveInterp();
		}
	}


	/// <summary>
	/// Per-frame input accumulators that LateUpdate consumes and zeroes; MoveDelta is only consumed
	/// once the move interpolation has finished.
	/// </summary>
	public Vector3 MoveDelta { get; set; }
	public float PinchDistanceDelta { get; set; }
	public float PinchRotateDelta { get; set; }
	public float PitchDelta { get; set; }

	public CActivateParams ActiveParams
	{
		get {
			return m_Params == null ? m_DefaultParams : m_Params;
		}
	}

	public override void OnBecomeActive(ACameraMode i_PrevMode, ACameraMode.IActivateParams i_Params)
	{
		CCameraMode_MapEditor.CActivateParams prm = i_Params as CCameraMode_MapEditor.CActivateParams;

		// When CheckNull reports the parameters as missing, for example because i_Params is not a
		// CActivateParams, the mode keeps its current state and parameters.
		if(prm.CheckNull()){ 
			return; 
		}

		m_DesiredYaw   = prm.defaultYaw;
		m_Yaw		   = m_DesiredYaw;
		m_DesiredPitch = prm.defaultPitch;
		m_Pitch		   = m_DesiredPitch;
		m_Distance	   = prm.defaultDistance;
		CameraTransform.FieldOfView = prm.defaultFov;

		m_Params = prm;
	}

	public override void OnBecomeInActive(ACameraMode i_NextMode)
	{
	}

	protected void StartRotInterp()
	{
		m_CurrentRotInterpTime = 0.0f;
	}

	protected void StartMoveInterp()
	{
		m_CurrentMoveInterpTime = 0.0f;
	}

	//カメラ行列計算
	protected virtual void CalcCameraTransform(float i_Yaw,float i_Pitch,float i_Roll,out Vector3 o_vCamPos,out Quaternion o_qCamRot)
	{
		// Roll is applied outermost, then yaw about world up, then pitch about the local right
		// axis, so a positive pitch tilts the view down.
		o_qCamRot = Quaternion.AngleAxis(i_Roll, Vector3.forward) * 
					Quaternion.AngleAxis(i_Yaw,  Vector3.up) * 
					Quaternion.AngleAxis(i_Pitch,Vector3.right);
		Vector3 vLocalCamPos = o_qCamRot * Vector3.forward;
		// The camera sits m_Distance behind the look-at point along its view direction; e.g. yaw
		// 0, pitch 40, distance 40 gives forward (0, -0.64, 0.77), putting the camera about 25.7
		// above and 30.6 behind the look-at point.
		o_vCamPos = m_LookAtPos - vLocalCamPos * m_Distance;
	}

	public override void LateUpdate()
	{
		// スクリーンショット中はスキップ
		if(m_bTakeShot)
		{
			return;
		}

		//補間時間に基づいて移動させる
		if(m_CurrentMoveInterpTime <= ActiveParams.moveInterpTime)
		{
			// Lerps from the already moved position with a fraction growing from 0 to 1 over
			// moveInterpTime, so each frame covers a larger share of the remaining gap until the
			// snap.
			m_LookAtPos          = Vector3.Lerp(m_LookAtPos,m_TargetLookAtPos,
													m_CurrentMoveInterpTime/ActiveParams.moveInterpTime);
			m_CurrentMoveInterpTime += Time.deltaTime;
		}
		else
		{
			// Drags made while an interpolation runs stay queued in MoveDelta until it ends.
			if(MoveDelta != Vector3.zero)
			{
				m_TargetLookAtPos += MoveDelta;
				MoveDelta = Vector3.zero;
			}
			m_LookAtPos = m_TargetLookAtPos;
		}
		if(PinchDistanceDelta != 0)
		{
			m_Distance += PinchDistanceDelta;
			PinchDistanceDelta = 0;
			// Clamping only runs on a pinch (10 to 40 by default), so a distance set by
			// OnBecomeActive or Set keeps its value until the next pinch.
			m_Distance = Mathf.Clamp(m_Distance,ActiveParams.minDistance,ActiveParams.maxDistance);
		}
		// Pinch rotation moves the goal without restarting the timer, so after the interpolation
		// has ended it takes effect on the same frame.
		m_DesiredYaw += PinchRotateDelta;
		PinchRotateDelta = 0;

		if(m_CurrentRotInterpTime <= ActiveParams.rotInterpTime)
		{
			// SmoothStep starts from the yaw already moved on earlier frames, so the yaw converges
			// on the goal and reaches it once the timer passes rotInterpTime.
			m_Yaw = Mathf.SmoothStep(m_Yaw,m_DesiredYaw,m_CurrentRotInterpTime / ActiveParams.rotInterpTime);
			m_CurrentRotInterpTime += Time.deltaTime;
		}
		else
		{
			m_Yaw = m_DesiredYaw;
		}
		// Pitch has no interpolation: the desired pitch plus input is clamped, 10 to 80 by
		// default, and copied straight to m_Pitch.
		m_DesiredPitch = Mathf.Clamp(m_DesiredPitch + PitchDelta,ActiveParams.minPitch,ActiveParams.maxPitch);
		PitchDelta = 0f;
		
		m_Pitch = m_DesiredPitch;

		Vector3 vCamPos;
		Quaternion qCamRot;
		CalcCameraTransform(m_Yaw,m_Pitch,m_Roll,out vCamPos,out qCamRot);
		CameraTransform.Position = vCamPos;
		CameraTransform.Rotation = qCamRot;
	}

	//渡されたカメラの位置と角度を設定する
	public void Set(Vector3 i_Pos, Quaternion i_Rot)
	{
		// The look-at point moves by the camera's own move, so their offset and distance are kept;
		// the target is synced so no interpolation pulls the view back.
		Vector3 vDelta = i_Pos - CameraTransform.Position;
		CameraTransform.Position = i_Pos;
		CameraTransform.Rotation = i_Rot;
		m_LookAtPos += vDelta;
		m_TargetLookAtPos = m_LookAtPos;
		m_Distance = (m_LookAtPos - i_Pos).magnitude;
		m_DesiredYaw = i_Rot.eulerAngles.y;
		// Queued drag and rotation input is dropped so nothing stale applies after Restore.
		MoveDelta = Vector2.zero;
		PinchRotateDelta = 0f;

		//スクリーンショットが撮影されるまでは変更を反映させない
		m_bTakeShot = true;
	}

	public void Restore()
	{
		// Re-enables LateUpdate; interpolations resume from their saved timers.
		m_bTakeShot = false;
	}
}

public class CCameraMode_MapEditor_Ortho : CCameraMode_MapEditor
{
	public CCameraMode_MapEditor_Ortho()
	{
		// Only the fallback differs: parameters with orthographic set, used until OnBecomeActive
		// passes others.
		m_DefaultParams = CCameraMode_MapEditor.CActivateParams.DefaultOrtho;
	}
}
