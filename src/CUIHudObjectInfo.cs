/*
 * Builds the marker shown over an object in the world. ObjectType chooses which of three base
 * graphics is active, and SetName depends on that type to decide which text receives the name.
 * SetClass shows the icon for one class and SetHealthRatio fills the health gauge. The visibility
 * properties switch individual sub-roots, and any unassigned reference is skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class CUIHudObjectInfo : MonoBehaviour
{
#region define

	public enum EObjectType
	{
		EnemyPlayer,
		EnemyObject,
		FriendPlayer,
	}

#endregion

#region member variables

	[SerializeField] GameObject m_InfoRoot = null;

	[SerializeField] GameObject m_EnemyPlayerBase = null;
	[SerializeField] GameObject m_EnemyObjectBase = null;
	[SerializeField] GameObject m_FrieldPlayerBase = null;

	[SerializeField] Text m_PlayerNameText = null;
	[SerializeField] Text m_ObjectNameText = null;
	[SerializeField] GameObject m_AttackerIcon = null;
	[SerializeField] GameObject m_DefenderIcon = null;
	[SerializeField] GameObject m_MedicIcon = null;
    [SerializeField] GameObject m_EngineerIcon = null;
	[SerializeField] Image m_HealthGaugeImage = null;

	[SerializeField] GameObject m_EnemyIconRoot = null;
	[SerializeField] GameObject m_EnemyIconNormal = null;
	[SerializeField] GameObject m_EnemyIconCaution = null;
	
	[SerializeField] GameObject m_AttackMark = null;

	/// <summary>
	/// Defaults to EnemyPlayer, but no base graphic is switched until the ObjectType setter runs.
	/// </summary>
	private EObjectType m_eObjectType = 0;

#endregion

#region virtual accessor

	/// <summary>
	/// Is the canvas visible
	/// </summary>
	public bool IsVisible {
		get {
			return this.gameObject.activeSelf;
		}
		set {
			// This switches the marker's own GameObject, so hiding it hides every child, whatever
			// their own state.
			this.gameObject.SetActive( value);
		}
	}
	
	/// <summary>
	/// Is the enemy icon visible
	/// </summary>
	public bool IsEnemyIconVisible {
		get {
			return (m_EnemyIconRoot != null && m_EnemyIconRoot.activeSelf);
		}
		set {
			if (m_EnemyIconRoot != null) {
				m_EnemyIconRoot.SetActive( value);
			}
		}
	}
	
	/// <summary>
	/// Is the attack mark visible
	/// </summary>
	public bool IsAttackMarkVisible {
		get {
			return (m_AttackMark != null && m_AttackMark.activeSelf);
		}
		set {
			if (m_AttackMark != null) {
				m_AttackMark.SetActive( value);
			}
		}
	}

	/// <summary>
	/// Is the information visible
	/// </summary>
	public bool IsInfoVisible {
		get {
			return (m_InfoRoot != null && m_InfoRoot.activeSelf);
		}
		set {
			if (m_InfoRoot != null) {
				m_InfoRoot.SetActive(value);
			}
		}
	}

	public EObjectType ObjectType {
		get {
			return this.m_eObjectType;
		}
		set {
			// The setter reapplies even when the value is unchanged. It leaves exactly one
			// assigned base active.
			this.m_eObjectType = value;

			if (this.m_EnemyPlayerBase != null) {
				this.m_EnemyPlayerBase.SetActive( this.m_eObjectType == EObjectType.EnemyPlayer);
			}
			if (this.m_EnemyObjectBase != null) {
				this.m_EnemyObjectBase.SetActive( this.m_eObjectType == EObjectType.EnemyObject);
			}
			if (this.m_FrieldPlayerBase != null) {
				this.m_FrieldPlayerBase.SetActive( this.m_eObjectType == EObjectType.FriendPlayer);
			}
		}
	}

#endregion

#region public accessor

	public void SetName( string i_Name)
	{
		// This is true for FriendPlayer as well as EnemyPlayer. Only EnemyObject routes the name
		// to the object text.
		bool l_bIsEnemeyPlayer = (this.m_eObjectType != EObjectType.EnemyObject);
		
		if (this.m_PlayerNameText != null) {
			// A null or empty name hides both texts. A non-empty name shows only the text that
			// matches the type.
			if (l_bIsEnemeyPlayer && !string.IsNullOrEmpty( i_Name)) {
				this.m_PlayerNameText.gameObject.SetActive( true);
				this.m_PlayerNameText.text = i_Name;
			} else {
				this.m_PlayerNameText.gameObject.SetActive( false);
			}
		}
		
		if (this.m_ObjectNameText != null) {
			if (!l_bIsEnemeyPlayer && !string.IsNullOrEmpty( i_Name)) {
				this.m_ObjectNameText.gameObject.SetActive( true);
				this.m_ObjectNameText.text = i_Name;
			} else {
				this.m_ObjectNameText.gameObject.SetActive( false);
			}
		}
	}

	public void SetClass( EClass i_eClass)
	{
		if (this.m_AttackerIcon != null) {
			// An EClass value that matches none of the four icons leaves all of them hidden.
			this.m_AttackerIcon.SetActive( i_eClass == EClass.Attacker);
		}
		if (this.m_DefenderIcon != null) {
			this.m_DefenderIcon.SetActive( i_eClass == EClass.Defender);
		}
		if (this.m_MedicIcon != null) {
			this.m_MedicIcon.SetActive( i_eClass == EClass.Medic);
		}
		if (this.m_EngineerIcon != null) {
			this.m_EngineerIcon.SetActive( i_eClass == EClass.Engineer);
		}
	}

	public void SetHealthRatio(float i_Ratio)
	{
		if (this.m_HealthGaugeImage == null) {
			return;
		}

		// Clamped to 0..1: 1.3 gives a full gauge and -0.2 an empty one.
		this.m_HealthGaugeImage.fillAmount = Mathf.Clamp01(i_Ratio);
	}

#endregion

#region MonoBehaviour

	// Use this for initialization
	protected virtual void Awake ()
	{
	}

	protected virtual void Start ()
	{
	}

#endregion
}
