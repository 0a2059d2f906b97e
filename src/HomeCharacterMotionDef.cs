/*
 * Defines a ScriptableObject asset that holds up to three voice IDs and three timed expression
 * sequences for a home-screen character. A coroutine starts one voice and then changes the
 * character's expression at each scheduled time, with every time measured from the moment the
 * coroutine started.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ホーム画面キャラクターのモーションの表情変更データ
/// </summary>
[System.Serializable]
public class DelayEmotionData
{
    /// <summary>表情データ</summary>
    public CEventPlayerAnimator.EExpression Expression;
    /// <summary>表情を変更するタイミング</summary>
    [Range(0f, 10f)]
    public float time;
}

/// <summary>
/// ホーム画面キャラクターのモーションデータ
/// </summary>
[CreateAssetMenu(menuName = "ScriptableObject/Home MotionDef")]
public class HomeCharacterMotionDef : ScriptableObject
{
    /// <summary>ボイスID1</summary>
    public int VoiceID1;
    /// <summary>ボイスID2</summary>
    public int VoiceID2;
    /// <summary>ボイスID3</summary>
    public int VoiceID3;

    /// <summary>表情変更データ１</summary>
    public List<DelayEmotionData> Action1EmotionData = new List<DelayEmotionData>();
    /// <summary>表情変更データ2</summary>
    public List<DelayEmotionData> Action2EmotionData = new List<DelayEmotionData>();
    /// <summary>表情変更データ3</summary>
    public List<DelayEmotionData> Action3EmotionData = new List<DelayEmotionData>();

    /// <summary>
    /// 表情変更データに合わせてボイスと表情を再生する
    /// </summary>
    /// <param name="pawn">キャラクター</param>
    /// <param name="emotionDataIndex">データインデックス0～2</param>
    /// <param name="playVoice">ボイスも再生する場合はtrue</param>
    public IEnumerator ApplyMotionCoroutine(CEventPlayerPawn pawn, int emotionDataIndex,bool playVoice = true)
    {
        // Only indices 0, 1 and 2 select a list and a voice, so callers must stay within that
        // range. Any other value leaves motionData null.
        List<DelayEmotionData> motionData = null;
        int voiceID = 0;
        switch (emotionDataIndex)
        {
            case 0:
                motionData = this.Action1EmotionData;
                voiceID = VoiceID1;
                break;
            case 1:
                motionData = this.Action2EmotionData;
                voiceID = VoiceID2;
                break;
            case 2:
                motionData = this.Action3EmotionData;
                voiceID = VoiceID3;
                break;
        }

        // A voice ID of 0 means no voice. The voice is started before the first wait, so the
        // expression times line up with the start of the voice.
        if (voiceID != 0)
        {
            if (playVoice)
                CMonoSingleton<CAdxManager>.Instance.PlayVOICE(voiceID, null, null, null);
        }

        // stack holds the absolute time of the previous entry. Subtracting it turns each absolute
        // time into a wait since the last change: with times 0.5 and 2.0, the waits are 0.5 and
        // then 1.5 seconds. Entries are therefore expected in ascending time order.
        float stack = 0;
        for (int i = 0; i < motionData.Count; i++)
        {
            yield return new WaitForSeconds(motionData[i].time - stack);

            // The expression changes only after its wait has ended, and stack is updated
            // afterwards so that the next wait is measured from this entry.
            pawn.ChangeExpressionWithMouth(motionData[i].Expression, true);
            stack = motionData[i].time;
        }
    }
}
