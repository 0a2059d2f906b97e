/*
 * Serializable entry naming a sound cue sheet, a flag for whether its AWB file exists, and a
 * description; properties expose the three fields read-only under their own names.
 */
using System;

[Serializable]
public class CSoundUpdateDef : ISoundUpdateDef
{
    public const int InvalidId = 0;

    //==========================================
    // 項目定義
    //==========================================
    public int id;  //!< ID
    public string cueSheet;    //!< CueSheet名
    public bool awbExist;
    public string description;  //!< 説明文

    //==========================================
    // プロパティ
    //==========================================

    /// <summary>
    /// ID
    /// </summary>
    public int Id { get { return this.id; } }
    /// <summary>
    /// CueSheet名
    /// </summary>
    public string cueSheetName { get { return this.cueSheet; } }
    public bool awbFileExist { get { return this.awbExist; } }
    /// <summary>
    /// 説明文
    /// </summary>
    public string Description { get { return this.description; } }
}
