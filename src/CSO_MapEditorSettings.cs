using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

/// <summary>マップエディタ設定</summary>
[CreateAssetMenu(menuName = "ScriptableObject/MapEditorSettings", fileName = "MapEditorSettings")]
public class CSO_MapEditorSettings : ScriptableObject
{
	/// <summary>新規作成時に使用するマップ情報</summary>
	[Multiline(5)]
	public string[] DefaultMap;

	/// <summary>マップの最大エネルギー</summary>
	public int MaxEnergy;

	/// <summary>マップ回転時のスナップ角度 : 角度</summary>
	public int MapRotateSnapAngle;

	/// <summary>カメラのXY移動の補正値</summary>
	public Vector2 CamMoveFactor;

	/// <summary>カメラのZ移動の補正値</summary>
	public float CamZoomFactor;

	/// <summary>カメラのPitch上下移動の補正値</summary>
	public float CamPitchFactor;

	/// <summary>カメラのYaw回転の補正値</summary>
	public float CamRotFactor;

	public float CamMoveStep;

	public float CamZoomStep;

	public float CamPitchStep;

	public float CamRotStep;

	/// <summary>デフォルトのカメラYaw</summary>
	public float CamDefaultYaw;

	/// <summary>デフォルトのカメラPitch</summary>
	public float CamDefaultPitch;

	/// <summary>デフォルトのカメラFOV</summary>
	public float CamDefaultFov;

	/// <summary>デフォルトのカメラDistance</summary>
	public float CamDefaultDistance;

	/// <summary>最小カメラDistance</summary>
	public float CamMinDistance;

	/// <summary>最大カメラDistance</summary>
	public float CamMaxDistance;

	/// <summary>最小のPitch角</summary>
	public float CamMinPitch;

	/// <summary>最大のPitch角</summary>
	public float CamMaxPitch;

	/// <summary>カメラの移動補間時間</summary>
	public float CamMoveInterpTime;

	/// <summary>カメラの回転補間時間</summary>
	public float CamRotInterpTime;

	/// <summary>マップオブジェクトを持ち上げる高さ</summary>
	public float MapObjectGrabHeight;

	/// <summary>マップオブジェクトを移動する際のグラブしていた位置</summary>
	public Vector2 MapObjectTouchOffset;

	/// <summary>FixedZPosがtrueの時に3DマップのObjのZ座標を2Dマップの座標と一致させる為の係数</summary>
	public float FixedZPos2Dto3D;

	/// <summary>編集画面のマップオブジェクトコントローラーの表示オフセット</summary>
	public Vector3 UIObjCtrlOffset;

	/// <summary>マウスホイールのファクター</summary>
	public float MouseWheelFactor;
}
