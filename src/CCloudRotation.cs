using UnityEngine;

public class CCloudRotation : MonoBehaviour {

	// Rotation speed
	[ SerializeField, Range( -2.0f, 2.0f ) ]
	private float m_Speed = 10.0f;
	// Quaternion
	private Quaternion m_Rotation;
	// Transform
	private Transform m_Transform;

	void Awake() {
		// Transform
		m_Transform = this.transform;
		// Get rotation
		m_Rotation = m_Transform.localRotation;
	}

	/// <summary>
	/// The rotation is built up from the cached value, so it keeps turning about the local up axis
	/// at m_Speed degrees per second.
	/// </summary>
	void Update() {
		// Created rotation
		m_Rotation *= Quaternion.AngleAxis( m_Speed * Time.deltaTime, Vector3.up );
		// Set rotation
		m_Transform.localRotation = m_Rotation;
	}
}
