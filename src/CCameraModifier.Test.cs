/*
 * Adds smooth drifting sway to the camera from fractal Perlin noise. Each axis samples noise along
 * its own random direction, and time advances at the position and rotation frequencies. The
 * current noise offsets are added to the camera every frame.
 */
using UnityEngine;

public class CCameraModifier_Test : ACameraModifier {
	//----- field -----
	public float		m_PositionFrequency		= 0.2f;
	public float		m_RotationFrequency		= 0.2f;
	public float		m_PositionAmount		= 0.05f;
	public float		m_RotationAmount		= 5.0f;
	public Vector3		m_vPositionComponents	= Vector3.one;
	public Vector3		m_vRotationComponents	= new Vector3( 1f, 1f, 0f );
	public int			m_PositionOctave		= 3;
	public int			m_RotationOctave		= 3;

	private float		m_TimePosition;
	private float		m_TimeRotation;
	private Vector2[]	m_avNoiseVectors;
	private Vector3		m_vInitialPosition;
	private Quaternion	m_qInitialRotation;
	private Vector3		m_vPosition;
	private Quaternion	m_qRotation;

	//----- method -----
	public CCameraModifier_Test ()
	{
		// Random start times make separate instances sway differently.
		m_TimePosition = Random.value * 10f;
		m_TimeRotation = Random.value * 10f;
		m_avNoiseVectors = new Vector2[6];
		for( int i = 0; i < 6; ++i ) {
			// A random unit vector for each of the six axes, so each samples a different line
			// through the noise field.
			float	noise = Random.value * Mathf.PI * 2f;
			m_avNoiseVectors[i].Set( Mathf.Cos( noise ), Mathf.Sin( noise ) );
		}
		m_vPosition = Vector3.zero;
		m_qRotation = Quaternion.identity;
		m_vInitialPosition = m_vPosition;
		m_qInitialRotation = m_qRotation;
	}

	public override void OnModifyCameraTransform( CCameraTransform io_Transform )
	{
		m_TimePosition += Time.deltaTime * m_PositionFrequency;
		m_TimeRotation += Time.deltaTime * m_RotationFrequency;
		// Position
		if( m_PositionAmount != 0f ) {
			// When the amount is 0, the previous offset is kept rather than recomputed.
			Vector3	vPosition = new Vector3(
					Fbm( m_avNoiseVectors[0] * m_TimePosition, m_PositionOctave ),
					Fbm( m_avNoiseVectors[1] * m_TimePosition, m_PositionOctave ),
					Fbm( m_avNoiseVectors[2] * m_TimePosition, m_PositionOctave )
			);
			// With 3 octaves, Fbm ranges up to 0.875, so the position axis can reach about 1.75
			// times m_PositionAmount.
			vPosition = Vector3.Scale( vPosition, m_vPositionComponents ) * m_PositionAmount * 2f;
			m_vPosition = m_vInitialPosition + vPosition;
		}
		// Rotation
		if( m_RotationAmount != 0f ) {
			Vector3	vRotation = new Vector3( 
					Fbm( m_avNoiseVectors[3] * m_TimeRotation, m_RotationOctave ),
					Fbm( m_avNoiseVectors[4] * m_TimeRotation, m_RotationOctave ),
					Fbm( m_avNoiseVectors[5] * m_TimeRotation, m_RotationOctave )
			);
			vRotation = Vector3.Scale( vRotation, m_vRotationComponents ) * m_RotationAmount * 2f;
			m_qRotation = Quaternion.Euler( vRotation ) * m_qInitialRotation;
		}
		// The position is added in world space, unlike the shake modifier, which rotates its
		// offset into camera space.
		io_Transform.Position += m_vPosition;
		io_Transform.Rotation *= m_qRotation;
	}

	private static float Fbm( Vector2 coord, int octave )
	{
		float	value = 0f;
		float	d = 1f;
		for( int i = 0; i < octave; ++i ) {
			// Each octave doubles the coordinate and halves the weight. Weights are 0.5, 0.25,
			// 0.125 and so on, so the sum stays below 1.
			value += d * Mathf.PerlinNoise( coord.x, coord.y ) * 0.5f;
			coord *= 2f;
			d *= 0.5f;
		}
		return value;
	}
}
