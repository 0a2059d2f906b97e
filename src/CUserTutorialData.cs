/*
 * Tracks the furthest finished tutorial step and a set of one-time "first view" flags. The step
 * lives in memory, is written as "TutStp#Name", and SetFinish can also send it through the web
 * socket manager. The first-view flags are kept in PlayerPrefs, keyed by enum member name, outside
 * the save string, so Clear, CopyFrom and parsing never touch them.
 */
using System;
using UnityEngine;

public class CUserTutorialData : IUserTutorialData
{
    private ETutorialStep currentStep;

    private const string Str_TutorialStep = "TutStp";

    public CUserTutorialData()
    {
        this.Clear();
    }

    public CUserTutorialData(IUserTutorialData i_Data)
    {
        this.CopyFrom(i_Data);
    }

    public ETutorialStep CurrentStep
    {
        get
        {
            return this.currentStep;
        }
    }

    /// <summary>
    /// Compares numeric enum values, so a step counts as finished when its value is at or below the
    /// current step. The save manager's debug skip flag makes every step finished.
    /// </summary>
    public bool IsFinished(ETutorialStep i_eStep)
    {
        if (CMonoSingleton<CSaveDataManager>.Instance.DbgSkipTutorial)
        {
            return true;
        }
        return (int)i_eStep <= (int)this.currentStep;
    }

    /// <summary>
    /// Reads and marks in one call: the first call for a view returns false and stores 1, and every
    /// later call returns true. Asking the question therefore uses up the first view.
    /// </summary>
    public bool IsViewedFirst(ETutorialFirstView i_eFirstView)
    {
        int nOldValue = PlayerPrefs.GetInt(i_eFirstView.ToString(), 0);
        if (nOldValue == 1) return true;

        PlayerPrefs.SetInt(i_eFirstView.ToString(), 1);
        PlayerPrefs.Save();
        return false;
    }

    /// <summary>
    /// Resets the keys of both enums to 0. Because the keys are plain member names, members of the
    /// two enums share one PlayerPrefs key space.
    /// </summary>
    public void ClearViewFlgDebug()
    {
        foreach (object eElem in System.Enum.GetValues(typeof(ETutorialFirstView)))
        {
            PlayerPrefs.SetInt(eElem.ToString(), 0);
        }

        foreach (object eElem in System.Enum.GetValues(typeof(ETutorialLevelCap)))
        {
            PlayerPrefs.SetInt(eElem.ToString(), 0);
        }

    }

    /// <summary>
    /// Overwrites the step even with an earlier one. With i_bSaveDB false, only the in-memory value
    /// changes.
    /// </summary>
    public void SetFinish(ETutorialStep i_eStep, bool i_bSaveDB = true)
    {
        this.currentStep = i_eStep;

        // DBに保存
        if (i_bSaveDB)
        {
            CMonoSingleton<CWebSocketManager>.Instance.Send(new Pb.PBUpdateTutorial((int)this.currentStep));
        }
    }

    public void SetFinishDebug(ETutorialStep i_eStep)
    {
        this.currentStep = i_eStep;
    }

    public void Clear()
    {
        this.currentStep = ETutorialStep.First;
    }

    public void CopyFrom(IUserTutorialData i_Data)
    {
        if (i_Data != null)
        {
            this.currentStep = i_Data.CurrentStep;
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

        CUserTutorialData dataObj = (CUserTutorialData)i_Obj;

        return this.currentStep == dataObj.currentStep;
    }

    public override int GetHashCode()
    {
        return this.currentStep.GetHashCode();
    }

    public string MakeSaveDataString()
    {
        string data = string.Empty;

        data += CUserTutorialData.Str_TutorialStep + '#' + this.currentStep.ToString();

        return data;
    }

    /// <summary>
    /// Enum.IsDefined with a string matches member names exactly, including case, so a numeric
    /// value such as "3" or a wrongly cased name counts as invalid and clears the object. Text with
    /// no TutStp chunk still returns true and leaves the step unchanged.
    /// </summary>
    public bool ParseSaveDataString(string i_Str)
    {
        if (!string.IsNullOrEmpty(i_Str))
        {
            bool isFill = false;

            string[] chunks = i_Str.Split(',');
            foreach (var chunk in chunks)
            {
                var part = chunk.Split('#');
                if (part.Length != 2)
                {
                    continue;
                }

                if (part[0] == CUserTutorialData.Str_TutorialStep)
                {
                    if (System.Enum.IsDefined(typeof(ETutorialStep),part[1]))
                    {
                        this.currentStep =
                            (ETutorialStep)System.Enum.Parse(typeof(ETutorialStep), part[1]);
                    }
                    else
                    {
                        isFill = true;
                    }
                }
            }

            if (!isFill)
            {
                return true;
            }
        }

        this.Clear();
        return false;
    }
}
