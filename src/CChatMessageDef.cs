/*
 * Serializable chat message definition that exposes its id, character, type, text, name and cue id
 * through getters. Two further values are looked up at read time: the icon path from the shared
 * common parameters, and whether the user's save data holds this message.
 */
using System;

[Serializable]
public class CChatMessageDef : IChatMessageDef
{
    public const int InvalidId = 0;

    public int id;
    public ECharacter eCharacter;
    public EChatMessageType eType;
    public string message;              
    public string name;
    public int cueId;

    /// <summary>
    ///     メッセージID
    /// </summary>
    public int Id
    {
        get { return this.id; }
    }

    /// <summary>
    /// キャラ
    /// </summary>
    public ECharacter Character
    {
        get { return this.eCharacter; }
    }

    /// <summary>
    /// タイプ
    /// </summary>
    public EChatMessageType Type
    {
        get { return this.eType; }
    }
    
    /// <summary>
    ///     メッセージ内容
    /// </summary>
    public string Message
    {
        get { return this.message; }
    }
   
    /// <summary>
    ///     セリフの名前
    /// </summary>
    public string Name
    {
        get { return this.name; }
    }
    /// <summary>
    ///     キャラのアイコンパス
    /// </summary>
    public string IconResPath
    {
        // Every message returns the same icon path, taken from CCommonParametersDef rather than
        // stored per message.
        get { return CMonoSingleton<CResourceManager>.Instance.DB.GetCommonParametersDef().IconResPathChatMsg; }
    }

    public int CueId
    {
        get { return this.cueId; }
    }

    /// <summary>
    ///     カテゴリ
    ///     タイプでの分類のためにいったん実装
    /// </summary>
    public int Category { get { return (int)this.eType; } }

    /// <summary>
    /// ユーザが持っているか
    /// </summary>
    public bool IsUserHave
    {
        get
        {
            // A message counts as owned when the save data returns a non-null entry for this Id;
            // the save data is queried again on each read.
            return CMonoSingleton<CSaveDataManager>.Instance.UserData.GetChatMessageData(Id) != null;
        }
    }
}
