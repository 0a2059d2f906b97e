/*
 * Extends the basic held-item row with an EOtherItemType category, such as gacha ticket or stamina
 * recovery. The constructor sets the category, and OtherItemType reads it back; every other
 * argument goes to the base row.
 */
using UnityEngine;

public class CHaveOtherItemData : CHaveBasicItemData
{
	public EOtherItemType
		    m_OtherItemType;
    public enum EOtherItemType
    {
        Invalid,

        GachaTicket,    // ガチャチケット
        StaminaRecover, // スタミナ回復剤
    }

	public CHaveOtherItemData( EOtherItemType i_Type, int i_Id, string i_Name,string i_iconPath = "",  int i_HaveNum = 0,bool i_NewFlag =false ) : base(i_Id,i_Name,i_iconPath,i_HaveNum,i_NewFlag)
    {
        m_OtherItemType = i_Type;
    }

    public EOtherItemType OtherItemType
    {
        get
        {
            return m_OtherItemType;
        }
    }
}
