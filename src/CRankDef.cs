/// <summary>
/// Maps a closed value range for one parameter type to a rank name and value; IsInRangeValue
/// includes both min and max.
/// </summary>
[System.Serializable]
public class CRankDef : CDataBase.IDataBaseDef
{
    public int id;
    public EParamTypeForRank parameterType;    //!< パラメータ
    public string rankName;                    //!< ランク名称
    public float min;                          //!< 小さい値
    public float max;                          //!< 大きい値
    public int rankValue;                    //!< ランクに対応する値

    public bool IsInRangeValue(float f)
    {
        return min <= f && f <= max;
    }

    public int Id
    {
        get { return id; }
    }
}
