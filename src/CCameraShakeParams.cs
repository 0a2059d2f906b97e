/*
 * Holds one camera shake description: wave shape, envelope times, per-axis position and rotation
 * magnitudes, and frequency. It is serializable, so the values can be set in data. The shake
 * handler copies it with CopyFrom, scales the magnitudes and calls Normalize before use.
 */
using System;

[Serializable]
public class CCameraShakeParams : ICameraShakeParams {
	public ECameraShakeWaveShape	eWaveShape;
	public float					attackTime;
	public float					sustainTime;
	public float					releaseTime;
	public float					positionXMagnitude;
	public float					positionYMagnitude;
	public float					positionZMagnitude;
	public float					rotationXMagnitude;
	public float					rotationYMagnitude;
	public float					rotationZMagnitude;
	public float					frequency;

	//----- method -----
	public CCameraShakeParams()
	{
		// The defaults are all zeros with a triangle wave. Such a set makes the shake handler
		// ignore the request.
		eWaveShape			= ECameraShakeWaveShape.Triangle;
		attackTime			= 0f;
		sustainTime			= 0f;
		releaseTime			= 0f;
		positionXMagnitude	= 0f;
		positionYMagnitude	= 0f;
		positionZMagnitude	= 0f;
		rotationXMagnitude	= 0f;
		rotationYMagnitude	= 0f;
		rotationZMagnitude	= 0f;
		frequency			= 0f;
	}
	/// <summary>
	/// Copies every value from another parameter set.
	/// </summary>
	public CCameraShakeParams( ICameraShakeParams i_Params )
	{
		eWaveShape			= i_Params.WaveShape;
		attackTime			= i_Params.AttackTime;
		sustainTime			= i_Params.SustainTime;
		releaseTime			= i_Params.ReleaseTime;
		positionXMagnitude	= i_Params.PositionXMagnitude;
		positionYMagnitude	= i_Params.PositionYMagnitude;
		positionZMagnitude	= i_Params.PositionZMagnitude;
		rotationXMagnitude	= i_Params.RotationXMagnitude;
		rotationYMagnitude	= i_Params.RotationYMagnitude;
		rotationZMagnitude	= i_Params.RotationZMagnitude;
		frequency			= i_Params.Frequency;
	}

	/// <summary>
	/// The read-only properties expose the fields through the interface that the shake modifier
	/// accepts.
	/// </summary>
	public ECameraShakeWaveShape WaveShape { get{ return eWaveShape; } }
	public float AttackTime { get{ return attackTime; } }
	public float SustainTime { get{ return sustainTime; } }
	public float ReleaseTime { get{ return releaseTime; } }
	public float PositionXMagnitude { get{ return positionXMagnitude; } }
	public float PositionYMagnitude { get{ return positionYMagnitude; } }
	public float PositionZMagnitude { get{ return positionZMagnitude; } }
	public float RotationXMagnitude { get{ return rotationXMagnitude; } }
	public float RotationYMagnitude { get{ return rotationYMagnitude; } }
	public float RotationZMagnitude { get{ return rotationZMagnitude; } }
	public float Frequency { get{ return frequency; } }

	/// <summary>
	/// Restores the same values as the parameterless constructor.
	/// </summary>
	public void Clear()
	{
		eWaveShape			= ECameraShakeWaveShape.Triangle;
		attackTime			= 0f;
		sustainTime			= 0f;
		releaseTime			= 0f;
		positionXMagnitude	= 0f;
		positionYMagnitude	= 0f;
		positionZMagnitude	= 0f;
		rotationXMagnitude	= 0f;
		rotationYMagnitude	= 0f;
		rotationZMagnitude	= 0f;
		frequency			= 0f;
	}

	/// <summary>
	/// Performs the same field copy as the copying constructor, but on an existing instance, so the
	/// shake handler can reuse one buffer.
	/// </summary>
	public void CopyFrom( ICameraShakeParams i_Params )
	{
		eWaveShape			= i_Params.WaveShape;
		attackTime			= i_Params.AttackTime;
		sustainTime			= i_Params.SustainTime;
		releaseTime			= i_Params.ReleaseTime;
		positionXMagnitude	= i_Params.PositionXMagnitude;
		positionYMagnitude	= i_Params.PositionYMagnitude;
		positionZMagnitude	= i_Params.PositionZMagnitude;
		rotationXMagnitude	= i_Params.RotationXMagnitude;
		rotationYMagnitude	= i_Params.RotationYMagnitude;
		rotationZMagnitude	= i_Params.RotationZMagnitude;
		frequency			= i_Params.Frequency;
	}

	/// <summary>
	/// Clamps negative values so the handler's envelope and target logic sees valid ranges. Only
	/// sustainTime keeps a negative result.
	/// </summary>
	public void Normalize()
	{
		if( attackTime < 0f ) {
			attackTime = 0f;
		}
		// Any negative sustain time becomes -1, which the shake handler treats as sustain with no
		// time limit.
		if( sustainTime < 0f ) {
			sustainTime = -1f;
		}
		if( releaseTime < 0f ) {
			releaseTime = 0f;
		}
		if( positionXMagnitude < 0f ) {
			positionXMagnitude = 0f;
		}
		if( positionYMagnitude < 0f ) {
			positionYMagnitude = 0f;
		}
		if( positionZMagnitude < 0f ) {
			positionZMagnitude = 0f;
		}
		if( rotationXMagnitude < 0f ) {
			rotationXMagnitude = 0f;
		}
		if( rotationYMagnitude < 0f ) {
			rotationYMagnitude = 0f;
		}
		if( rotationZMagnitude < 0f ) {
			rotationZMagnitude = 0f;
		}
		// A frequency of 0 makes the handler pick a new target every frame.
		if( frequency < 0f ) {
			frequency = 0f;
		}
	}
}
