/*
 * Builds the marker shown over a player. FaceType decides which marks and info root are active and
 * which gauge sprite is used. SetName, SetLevel and SetClass fill in the text and icons.
 * SetColorByPlayerLevel turns enemy labels red when the enemy's level is higher. Awake records the
 * gauge positions and forces the initial face to be fully applied.
 */
using UnityEngine;
using UnityEngine.UI;

public class CUIHudPlayerInfo : AUIHudObjectInfo
{
#region define
	/// <summary>
	/// From the setter: FriendDownedMark also shows the info root, and EnemyTargetMark shows only
	/// the target mark.
	/// </summary>
	public enum EFaceType
	{
		FriendAliveMark,            //味方生存マーク
		FriendDownedMark,           //味方気絶マーク
		FriendInfo,                 //味方情報付きマーク

		EnemyInfo,                  //敵情報付きマーク
		EnemyTargetMark,            //敵ターゲットのみ
		EnemyTargetDetailInfo,      //敵ターゲットの詳細情報つきマーク
	}
#endregion

#region member variables
	[SerializeField] GameObject m_FriendMark = null;
	[SerializeField] GameObject m_FriendDownedMark = null;
	[SerializeField] GameObject m_InfoRoot = null;
	
	[SerializeField] GameObject m_EnemyTargetMark = null;
	[SerializeField] GameObject m_EnemyTargetDetailMark = null;

	[SerializeField] GameObject m_NameRoot = null;
	[SerializeField] Text m_NameText = null;
    [SerializeField] Text m_LevelText = null;
	[SerializeField] Text levelLabelText = null;
    [SerializeField] RectTransform m_HealthGaugeRt = null;		// プレイヤのマーカのみ
	[SerializeField] RectTransform m_TargetHealthGaugeRt = null;	// ターゲット時のマーカ
	[SerializeField] GameObject m_AttackerIcon = null;
	[SerializeField] GameObject m_DefenderIcon = null;
	[SerializeField] GameObject m_MedicIcon = null;
	[SerializeField] GameObject m_EngineerIcon = null;

	[SerializeField] Animator m_DiscoveryEffectAnimator = null;

	[SerializeField] EFaceType m_eFaceType = EFaceType.FriendAliveMark;

	/// <summary>
	/// Anchored positions captured in Awake before any face change.
	/// </summary>
	Vector3 m_vDefaultHealthGaugePos;
	Vector3 m_vTargetHealthGaugePos;

	public const int CueId_RescueAlert = 10003;

#endregion

#region virtual accessor

	public EFaceType FaceType {
		get {
			return this.m_eFaceType;
		}
		set {
			// Returns early on an unchanged value, which is why Awake first stores a value outside
			// the enum.
			if (this.m_eFaceType == value) {
				return;
			}

			if (this.m_FriendMark != null) {
				this.m_FriendMark.SetActive(value == EFaceType.FriendAliveMark || value == EFaceType.FriendInfo);
			}
			if (this.m_FriendDownedMark != null) {
				this.m_FriendDownedMark.SetActive(value == EFaceType.FriendDownedMark);
			}
			if (this.m_InfoRoot != null) {
				// The root is hidden only for FriendAliveMark and EnemyTargetMark.
				this.m_InfoRoot.SetActive( value == EFaceType.FriendInfo
				                          || value == EFaceType.FriendDownedMark
				                          || value == EFaceType.EnemyInfo
				                          || value == EFaceType.EnemyTargetDetailInfo );
			}

			// Only info faces switch the sprite. Every other face keeps whichever sprite was set
			// last.
			if (value == EFaceType.FriendInfo) {
				this.m_HealthGaugeImage.sprite = m_FriendGaugeSprite;
			}

			if (value == EFaceType.EnemyInfo || value == EFaceType.EnemyTargetDetailInfo) {
				this.m_HealthGaugeImage.sprite = m_EnemyGaugeSprite;
			}

			if (this.m_EnemyTargetMark != null) {
				// Active for all three enemy faces and inactive for all three friend faces.
				this.m_EnemyTargetMark.SetActive(
					value == EFaceType.EnemyTargetMark
					|| value == EFaceType.EnemyInfo
					|| value == EFaceType.EnemyTargetDetailInfo );
			}

			if (this.m_NameRoot != null) {
				// The name root is turned on for every face.
				this.m_NameRoot.SetActive( true);
			}

			this.m_eFaceType = value;
		}
	}

#endregion

#region modified function
	public void SetColorByPlayerLevel(bool isSameTeam, bool isHigherLevel)
	{
		// Only a higher-level enemy is tinted. Any other call leaves the colors as they are,
		// including a red set earlier.
		if(!isSameTeam)
		{
			if(isHigherLevel)
			{
				m_NameText.color = Color.red;
				m_LevelText.color = Color.red;
				levelLabelText.color = Color.red;
			}
		}
	}
#endregion
#region public accessor

	public void SetName( string i_Name , bool longCut = false)
	{
		if (this.m_NameText == null) {
			return;
		}

		if (string.IsNullOrEmpty(i_Name) ) {
			this.m_NameText.gameObject.SetActive( false);
		} else {
			// For example, "abcdefgh" becomes "abcde...". A name of five characters or fewer is
			// kept whole.
			if (longCut && i_Name.Length > 5) {
				// 5文字打ち切り
				i_Name = i_Name.Substring(0,5) + "...";
			}
			this.m_NameText.gameObject.SetActive( true);
			this.m_NameText.text = i_Name;
		}
	}

    public void SetLevel(int i_Level)
    {
        if (this.m_LevelText == null)
        {
            return;
        }

        //マイナス値の場合は非表示
        if (i_Level < 0)
        {
            this.m_LevelText.gameObject.SetActive(false);
            return;
        }

        this.m_LevelText.gameObject.SetActive(true);
        this.m_LevelText.text = i_Level.ToString();
    }

	public void SetClass( EClass i_eClass)
	{
		if (this.m_AttackerIcon != null) {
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

	public void SetDiscoveryEffect(){
				if (this.m_DiscoveryEffectAnimator != null) {
						// Plays the animator state named DiscoverIcon from its start.
						this.m_DiscoveryEffectAnimator.Play( "DiscoverIcon");
				}
		}

#endregion

#region MonoBehaviour

	protected override void Awake () {

	    base.Awake();

		if (this.m_HealthGaugeRt != null) {
			this.m_vDefaultHealthGaugePos = this.m_HealthGaugeRt.anchoredPosition;
		}
		if (this.m_TargetHealthGaugeRt != null) {
			this.m_vTargetHealthGaugePos = this.m_TargetHealthGaugeRt.anchoredPosition;
		}

		// -1 matches no face, so the setter below passes its equality check and applies
		// FriendAliveMark fully.
		this.m_eFaceType = (EFaceType)(-1);
		this.FaceType = EFaceType.FriendAliveMark;
	}
#endregion
}
