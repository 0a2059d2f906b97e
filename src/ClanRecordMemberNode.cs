/*
 * Shows one clan member row: name, level, battle point, a position label and the icon of the
 * character the member used last. The row redraws whenever the scroll controller assigns a new
 * member wrapper. Each UI field is checked first, so any field left unassigned in the prefab is
 * skipped.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ClanRecordMemberNode : AUIScrollNodeBase<ClanRecordMemberNodeBase>
{
    [SerializeField] private Text name;              
    [SerializeField] private Text level;           
    [SerializeField] private Text position;
    [SerializeField] private Text battlePoint;  
    [SerializeField] private Image lastUseCaracterIcon;
    #region データの変更、更新
    public override void ChangeData(int dataId,ClanRecordMemberNodeBase data)
    {
        base.ChangeData(dataId, data);
        UpdateData();
    }

    public void SetData(Hashtable indata)
    {
        
    }

    public override void UpdateData()
    {
        if(name)
        {
            name.text = CacheData.member.Name.ToString();
        }

        if(battlePoint)
        {
            battlePoint.text = CacheData.member.BattlePoint.ToString();
        }

        if(level)
        {
            level.text = CacheData.member.Level.ToString();
        }

        if(position)
        {
            // Only the leader and sub-leader get a label; any other position clears the text.
            if(CacheData.member.position == Pb.PBClanRankingRecResp.Clan.Member.Position.LEADER)
            {
                position.text = "リーダー";
            }
            else if(CacheData.member.position == Pb.PBClanRankingRecResp.Clan.Member.Position.SUB_LEADER)
            {
                position.text = "サブリーダー";
            }
            else
            {
                position.text = string.Empty;
            }


        }

        if(lastUseCaracterIcon)
        {
            CResourceManager resourceMng = CMonoSingleton<CResourceManager>.Instance;

            // Looks for the character definition whose CharaType, as an int, equals the member's
            // LastCharacterId; the lambda returns true for null or non-matching definitions and
            // false for the match.
            resourceMng.DB.ForEachCharacterDef(characterDef => {
                if (characterDef == null)
                {
                    Debug.Log("Nothing ChraDef");
                    return true;
                }

                if((int)characterDef.CharaType == CacheData.member.LastCharacterId)
                {
                    Debug.Log("キャラパス　：" + characterDef.PicResPath);
                    Sprite sp = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(characterDef.PicResPath);

                    // The sprite is applied only when it passes CheckValid; otherwise the icon
                    // keeps the sprite it already had.
                    if(sp.CheckValid())
                    {
                        lastUseCaracterIcon.sprite = sp;
                    }

                    return false;
                }

                return true;
            });
        }

        base.UpdateData();
    }
    #endregion
}
