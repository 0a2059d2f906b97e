using UnityEngine;

/// <summary>
/// HUD info over a field object: its health gauge (friend or enemy look) and the attack / move marks.
/// </summary>
public class CUIHudFieldObjectInfo : AUIHudObjectInfo
{
	public enum EFaceType
	{
		Friend,
		Enemy,
	}

	[SerializeField]
	private GameObject m_MoveMark = null;

	private EFaceType m_eFaceType = EFaceType.Friend;

	public EFaceType FaceType
	{
		get { return m_eFaceType; }
		set
		{
			m_eFaceType = value;
			if (m_HealthGaugeImage != null) {
				m_HealthGaugeImage.sprite = (value == EFaceType.Friend) ? m_FriendGaugeSprite : m_EnemyGaugeSprite;
			}
		}
	}

	public bool IsMoveMarkVisible
	{
		get { return (m_MoveMark != null) && m_MoveMark.activeSelf; }
		set { if (m_MoveMark != null) m_MoveMark.SetActive(value); }
	}
}
