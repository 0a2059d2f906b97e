/*
 * Stores one story's id and clear time and writes them as "Id#n,ClrTim#t". Clear resets the id to
 * 0 and the clear time to int.MinValue as a float, and ParseSaveDataString accepts text only when
 * the id it ends with is nonzero. Equals and GetHashCode both use both fields.
 */
using System;
using System.Globalization;

public class CUserStoryData : IUserStoryData
{
    public int storyId;
    public float clearTime;
    private const string Str_StoryId = "Id";
    private const string Str_ClearTime = "ClrTim";
    public CUserStoryData()
    {
        this.Clear();
    }
    public CUserStoryData(IUserStoryData i_Data)
    {
        this.CopyFrom(i_Data);
    }
    public int StoryId
    {
        get
        {
            return this.storyId;
        }
    }
    public float ClearTime
    {
        get
        {
            return this.clearTime;
        }
    }
    public void Clear()
    {
        this.storyId = 0;
        // int.MinValue converts exactly to the float -2147483648. The parser stores the same value
        // when the time text does not parse.
        this.clearTime = int.MinValue;
    }
    public void CopyFrom(IUserStoryData i_Data)
    {
        if (i_Data != null)
        {
            this.storyId = i_Data.StoryId;
            this.clearTime = i_Data.ClearTime;
        }
        else
        {
            this.Clear();
        }
    }
    public override bool Equals(object i_Obj)
    {
        if (i_Obj == null ||
            this.GetType() != i_Obj.GetType())
        {
            return false;
        }
        CUserStoryData dataObj = (CUserStoryData)i_Obj;
        return this.storyId == dataObj.storyId &&
            this.clearTime == dataObj.clearTime;
    }
    public override int GetHashCode()
    {
        return this.storyId.GetHashCode()
            ^ this.clearTime.GetHashCode();
    }
    public string MakeSaveDataString()
    {
        string data = string.Empty;
        data += CUserStoryData.Str_StoryId + '#' + this.storyId.ToString() + ',';
        // The float is written with invariant culture formatting and read back by float.TryParse
        // with the same culture, so the decimal mark never collides with the ',' split.
        data += CUserStoryData.Str_ClearTime + '#' + this.clearTime.ToString(CultureInfo.InvariantCulture);
        return data;
    }
    /// <summary>
    /// Succeeds only if storyId is nonzero after all chunks are read. For example, "ClrTim#12.5"
    /// alone on a fresh object leaves the id at 0, so the object is cleared and the parsed time is
    /// lost.
    /// </summary>
    public bool ParseSaveDataString(string i_Str)
    {
        if (!string.IsNullOrEmpty(i_Str))
        {
            string[] chunks = i_Str.Split(',');
            foreach (var chunk in chunks)
            {
                var part = chunk.Split('#');
                if (part.Length != 2)
                {
                    continue;
                }
                if (part[0] == CUserStoryData.Str_StoryId)
                {
                    this.storyId = part[1].ToInt();
                }
                else if (part[0] == CUserStoryData.Str_ClearTime)
                {
                    float parsedTime;
                    // An unparsable time becomes int.MinValue instead of keeping the previous
                    // value.
                    this.clearTime = float.TryParse(part[1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out parsedTime) ? parsedTime : int.MinValue;
                }
            }
            if (this.storyId != 0)
            {
                return true;
            }
        }
        this.Clear();
        return false;
    }
}
