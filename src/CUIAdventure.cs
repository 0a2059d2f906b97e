/*
 * Plays a scripted adventure scene from text assets. A stage script is preprocessed: trailing ';'
 * runs and comment text are collapsed, and "[key]" placeholders are filled from a define asset. It
 * is then split into entries, which CheckStr executes in order (background, camera, pawns, fades,
 * audio, waits, text mode) until it reaches a dialogue line or a blocking command. UpdateScript,
 * called every frame from outside, counts down waits, handles NextText presses and reveals the
 * current line character by character. As the reveal passes inline tags it fires them, and it
 * drives lip sync from the audio bus analyzer. SetText must run before Awake, because Awake reads
 * the static assets, and all commands share the pawn dictionary keyed by script pawn number.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// CUIAdventure.
/// </summary>
public class CUIAdventure : MonoBehaviour
{
    #region 静的フィールド変数
    /// <summary>
    /// テキストファイル
    /// </summary>
    private static TextAsset s_StageTextAsset = null;

    /// <summary>
    /// 定義ファイル
    /// </summary>
    private static TextAsset s_DefineTextAsset = null;
    #endregion

    #region グローバル変数
    public static string DownLoadCueFile = string.Empty;
    #endregion

    #region メンバ変数
    /// <summary>
    /// Fetched or added on Camera.main in Start; it and the two camera fields below stay unset when
    /// there is no main camera.
    /// </summary>
    private CCameraController m_CameraCtrl;

    /// <summary>
    /// Registered under CamModeId_Adventure; the CameraPosition, CameraRotation, CameraZoom and
    /// CameraLookAt commands all write its CameraTransform.
    /// </summary>
    private CCameraMode_Adventure m_CameraMode_Adventure;

    /// <summary>
    /// Added to the controller in Start; StartShake sends it shakes for layer names containing
    /// "Model".
    /// </summary>
    private CCameraModifier_Shake m_CameraModShake;

    /// <summary>
    /// 会話テキストゲームオブジェクト
    /// </summary>
    [SerializeField]
    private CTextField m_Talk;

    /// <summary>
    /// テロップゲームオブジェクト
    /// </summary>
    [SerializeField]
    private CTextField m_Telop;

    /// <summary>
    /// Holds the instantiated background prefab; SetBackground replaces its children and StartShake
    /// moves it for layers without "Model" or "Text".
    /// </summary>
    [SerializeField]
    private GameObject m_BackgroundParent;

    /// <summary>
    /// Hidden at Start and in telop mode, shown when TextMode switches the Talk field on.
    /// </summary>
    [SerializeField]
    private GameObject m_UpperButtonParent;

    /// <summary>
    /// Script entries from LoadText; m_CurrentLine is the index of the next entry CheckStr will
    /// read, so the script is finished once it equals Length.
    /// </summary>
    private string[] m_ScriptInfo;

    private int m_CurrentLine;

    /// <summary>
    /// 待機パラメータ
    /// </summary>
    private CWaitParameter m_Wait = new CWaitParameter();

    /// <summary>
    /// State of the cut on screen: rich text, reveal speed and progress, lip sync target, reserved
    /// end motions and the active text field; CheckStr cleans it before loading each new cut.
    /// </summary>
    private CCurrentCut m_CurrentCut = new CCurrentCut();

    /// <summary>
    /// Pawns by script pawn number; SetCharacter uses Dictionary.Add, so reusing a number without
    /// ClearCharacterAll throws, while every other command quietly ignores numbers not in the map.
    /// </summary>
    private Dictionary<int, CEventPlayerPawn> m_Paw_CharacterAll = new Dictionary<int, CEventPlayerPawn>();

    private readonly Quaternion m_InitQua = Quaternion.Euler(0f, 0f, 0f);

    /// <summary>
    /// New pawns spawn at (0, 100, 0) with no rotation until a CharacterPosition or
    /// CharacterRotation command places them.
    /// </summary>
    private readonly Vector3 m_InitPos = new Vector3(0f, 100f, 0f);

    /// <summary>
    /// Pawn whose mouth follows the voice; chosen when the reveal updates text for a cut with a lip
    /// sync target, and kept across cuts until another target replaces it.
    /// </summary>
    private CEventPlayerPawn pawn;

    /// <summary>
    /// Cue id of the last PlayVOICE command; every UpdateScript asks whether this cue is still
    /// playing to decide whether lip sync runs.
    /// </summary>
    private int m_TalkCharacter;

    /// <summary>
    /// Receives the speaker name and the line with inline commands stripped, for each talk line but
    /// not for telop lines.
    /// </summary>
    private Action<string, string> m_TextUpdateAction;

    /// <summary>
    /// Wraps the not-yet-revealed rest of the line so it is laid out but not seen;
    /// SetTapToNextPosition searches for it to find where the visible text ends.
    /// </summary>
    private const string SEPARATE_COLOR_TAG = "<color=#00000000>";

    /// <summary>
    /// Lazy, so each match stops at the first '&gt;' and covers a single tag.
    /// </summary>
    private const string ALL_TAG_PATTERN = "<.*?>";

    private const string COLOR_TAG_PATTERN = "</?color.*?>";

    /// <summary>
    /// Self-closing tags such as "&lt;wait=1 /&gt;" are the script's inline commands; they are run
    /// by UpdateScript and stripped before text reaches a Text component.
    /// </summary>
    private const string ORIGINAL_TAG_PATTERN = "<.*? />";

    /// <summary>
    /// Raised by NextText or by a finished Wait command; UpdateScript consumes it and clears it at
    /// the end of every call, so a press lasts at most one update.
    /// </summary>
    private bool m_IsPressNextButton = false;

    private CAdvFadeManager m_FadeManager;

    /// <summary>
    /// True from StartFade until FinishFadeAction; meanwhile UpdateScript returns at once and
    /// IsEndScript stays false.
    /// </summary>
    private bool m_IsFade = false;
    #endregion

    #region メソッド
    /// <summary>
    /// Gets or sets the m_ text update delegate.
    /// </summary>
    /// <value>The m_ text update delegate.</value>
    public Action<string, string> m_TextUpdateDelegate { set { m_TextUpdateAction = value; } }

    /// <summary>
    /// Gets a value indicating whether this instance is end script.
    /// </summary>
    /// <value><c>true</c> if this instance is end script; otherwise, <c>false</c>.</value>
    public bool IsEndScript
    {
        // Reports the end only when nothing is pending: no fade, no running wait, and the current
        // text fully shown; then true if no script was loaded or every entry has been read.
        get
        {
            if (m_IsFade == true ||
                0f < m_Wait.m_Counter ||
                IsCompleteDisplayText == false)
            {
                return false;
            }

            return m_ScriptInfo == null || !(m_CurrentLine < m_ScriptInfo.Length);
        }
    }

    /// <summary>
    /// テキストの表示が完了しているか
    /// </summary>
    private bool IsCompleteDisplayText
    {
        get
        {
            // Empty text counts as complete; otherwise complete when the reveal count equals the
            // plain length, and since Clean sets the count to -1 a non-empty line is never
            // complete before its first update.
            return m_CurrentCut.m_Text.m_Plain == string.Empty ||
                   m_CurrentCut.m_Text.m_Plain.Length == m_CurrentCut.m_DisplayCharacterCount;
        }
    }

    /// <summary>
    /// Sets the text.
    /// </summary>
    /// <param name="textFile">Text file.</param>
    public static void SetText(TextAsset textFile)
    {
        // The define asset is loaded once through the null-coalescing assignment; only the stage
        // asset changes between calls.
        s_DefineTextAsset = s_DefineTextAsset ?? CMonoSingleton<CResourceManager>.Instance.Load("Text/Define") as TextAsset;
        s_StageTextAsset = textFile;
    }

    /// <summary>
    /// 読み込み
    /// </summary>
    private void LoadText()
    {
        if (s_StageTextAsset != null)
        {
            // Each match is a run of ';'-prefixed segments with the line breaks around them, and
            // replacing it with one ';' drops text after ';' on a line; for example
            // "@Name;\r\nHello; memo\r\n" becomes "@Name;Hello;".
            string splitPattern = @"([\r\n]*;.*?[\r\n]+)+";
            string stageText = Regex.Replace(s_StageTextAsset.text, splitPattern, ";");

            // Relies on SetText having loaded the define asset; define entries get the same
            // separator cleanup as the stage text.
            string defineText = Regex.Replace(s_DefineTextAsset.text, splitPattern, ";");
            string[] defineStrs = Regex.Split(defineText, ";+");
            foreach (string str in defineStrs)
            {
                // Define entries without ':' are skipped, so blank pieces and the empty tail after
                // a final ';' do nothing.
                if (str.IndexOf(':') < 0)
                {
                    continue;
                }

                // Split(':') keeps only the text between the first and second colon as the value;
                // for example "RED:<color=red>" turns every "[RED]" into "<color=red>", and a
                // value containing ':' is cut at it.
                string[] strArray = str.Split(':');
                stageText = stageText.Replace(string.Format("[{0}]", strArray[0]), strArray[1]);
            }

            // ";+" means repeated separators give no empty entries in between, but a trailing ';'
            // still leaves one empty last entry, which CheckStr reads and skips.
            m_ScriptInfo = Regex.Split(stageText, ";+");
            // Restarts at the first entry, including when ReloadText loads a new script.
            m_CurrentLine = 0;
        }
    }

    /// <summary>
    /// Visits every owned character through ForEachCharacterData, returning true from the callback
    /// each time, and collects each definition and user record into lists local to this method.
    /// </summary>
    private void LoadChr()
    {
        List<ICharacterDef> Character = new List<ICharacterDef>();
        List<IUserCharacterData> UserCharacter = new List<IUserCharacterData>();

        CSaveDataManager sm = CMonoSingleton<CSaveDataManager>.Instance;
        CResourceManager rm = CMonoSingleton<CResourceManager>.Instance;

        sm.UserData.ForEachCharacterData(data =>
        {
            ICharacterDef def = rm.DB.GetCharacterDef(data.CharacterId);
            Character.Add(def);

            IUserCharacterData usedata = sm.UserData.GetCharacterData(def.Id);
            UserCharacter.Add(usedata);

            return true;
        });
    }

    /// <summary>
    /// Destroys every pawn and unloads the stage asset with Resources.UnloadAsset; the static field
    /// still holds the unloaded asset, so a new one must come through SetText before LoadText runs
    /// again, as ReloadText does.
    /// </summary>
    public void Dispose()
    {
        DestroyCharacterAll();
        Resources.UnloadAsset(s_StageTextAsset);
    }

    /// <summary>
    /// Entries that Unity already destroyed compare equal to null and are skipped; clearing the map
    /// afterwards lets SetCharacter reuse the same pawn numbers.
    /// </summary>
    private void DestroyCharacterAll()
    {
        foreach (CEventPlayerPawn p in m_Paw_CharacterAll.Values)
        {
            if (p != null)
            {
                CMonoBehaviour.DestroyResource(p.gameObject);
            }
        }
        m_Paw_CharacterAll.Clear();
    }

    #region MonoBehaviour
    /// <summary>
    /// Awake runs before Start, so the script is already split when Start runs the first cut; the
    /// talk window starts hidden until a TextMode command shows it.
    /// </summary>
    private void Awake()
    {
        LoadChr();

        LoadText();
        m_Talk.m_Parent.SetActive(false);
        HideTapToNext();
    }

    private void Start()
    {
        // The image-effect component is added only once, even if several scenes reuse the same
        // main camera.
        if (Camera.main != null &&
            Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Screen2DExpression>() == null)
        {
            Camera.main.gameObject.AddComponent<UnityStandardAssets.ImageEffects.Screen2DExpression>();
        }

        if (Camera.main != null)
        {
            m_CameraCtrl = Camera.main.GetOrAddComponent<CCameraController>();

            m_CameraMode_Adventure = new CCameraMode_Adventure();
            m_CameraCtrl.AddCameraMode(CamModeId_Adventure, m_CameraMode_Adventure);
            // Activates the adventure mode right after registering it so the camera commands in
            // the first cut take effect.
            m_CameraCtrl.ChangeCameraMode(CamModeId_Adventure, CCameraMode_Adventure.CActivateParams.Default, false);

            m_CameraModShake = new CCameraModifier_Shake();
            m_CameraCtrl.AddModifier(m_CameraModShake);
        }

        // Must sit on the same GameObject; FadeOut, FadeIn and the character fades all go through
        // it.
        m_FadeManager = GetComponent<CAdvFadeManager>();

        // Cuts start in talk mode with the upper buttons hidden until TextMode changes that.
        m_CurrentCut.m_TextField = m_Talk;
        m_CurrentCut.isTelopMode = false;

        m_UpperButtonParent.ValidAction(obj => obj.SetActive(false));

        m_IsPressNextButton = false;
        m_Wait.m_Counter = 0f;

        // Clears character cue sheets before the first PlayVOICE command can run.
        CMonoSingleton<CAdxManager>.Instance.RemoveCueSheet_AllCharacter();

        // Runs the script up to its first dialogue line or blocking command, so the scene shows
        // something before any press.
        if (m_ScriptInfo != null)
        {
            CheckStr();
        }
    }

    /// <summary>
    /// Per-frame driver whose order matters: wait countdown, then press handling (which may load
    /// the next cut through CheckStr), then the text reveal with its inline tags, then lip sync.
    /// </summary>
    public void UpdateScript()
    {
        if (m_ScriptInfo == null)
        {
            return;
        }

        if (m_IsFade == true)
        {
            return;
        }

        // A running wait blocks everything below until it expires; a press during the wait cancels
        // it without running its finish action.
        if (0f < m_Wait.m_Counter)
        {
            if (m_IsPressNextButton == false)
            {
                // For example Wait:1.5 sets the counter to 1.5; once the frame times add up to 1.5
                // s, the finish action raises the press flag and the next cut loads in this same
                // call.
                m_Wait.m_Counter -= Time.deltaTime;
                if (0f < m_Wait.m_Counter)
                {
                    return;
                }

                if (m_Wait.m_FinishActon != null)
                {
                    m_Wait.m_FinishActon();
                }
            }
            m_Wait.m_Counter = 0f;
        }

        if (m_IsPressNextButton == true)
        {
            // The first press on a half-shown line sets the interval to zero so the whole line
            // appears this frame; only a press on a complete line advances.
            if (IsCompleteDisplayText == false)
            {
                m_CurrentCut.m_TextOutputInterval = 0f;
            }
            else
            {
                // Stops mouth movement, voice and bus analysis before CheckStr so nothing from the
                // old line leaks into the next one.
                if (pawn != null)
                {
                    pawn.StopLipSync();
                }
                StopVOICE();
                CriAtom.SetBusAnalyzer(false);

                CheckStr();
                HideTapToNext();
            }
        }

        // Reveal step: with interval 0.05, 3 characters shown and 0.12 s accumulated, the count
        // becomes 3 + 2 = 5 and 0.02 s carries over; the -1 left by Clean counts as 0.
        m_CurrentCut.m_LastDisplayPassTime += Time.deltaTime;
        int displayCharacterCount = 0;
        if (m_CurrentCut.m_TextOutputInterval != 0f)
        {
            displayCharacterCount = (0 <= m_CurrentCut.m_DisplayCharacterCount) ? m_CurrentCut.m_DisplayCharacterCount : 0;
            if (m_CurrentCut.m_TextOutputInterval <= m_CurrentCut.m_LastDisplayPassTime)
            {
                displayCharacterCount += (int)(m_CurrentCut.m_LastDisplayPassTime / m_CurrentCut.m_TextOutputInterval);
                m_CurrentCut.m_LastDisplayPassTime %= m_CurrentCut.m_TextOutputInterval;
            }

            // Clamped so an interval smaller than a frame time cannot run past the end of the
            // plain text.
            displayCharacterCount = Mathf.Clamp(displayCharacterCount, 0, m_CurrentCut.m_Text.m_Plain.Length);
        }
        else
        {
            // A zero interval (no speed header, or a press) shows the whole line at once.
            displayCharacterCount = m_CurrentCut.m_Text.m_Plain.Length;
        }

        // The Text component is rebuilt only when the count changes, so inline tags and end
        // motions fire once rather than every frame.
        if (displayCharacterCount != m_CurrentCut.m_DisplayCharacterCount &&
            !string.IsNullOrEmpty(m_CurrentCut.m_Text.m_Rich))
        {

            // A count equal to the plain length maps to the full rich length, so a finished line
            // leaves the hidden part empty.
            int displayLength = m_CurrentCut.m_Text.PlainIndex2RichIndex(displayCharacterCount);

            string visibleText = m_CurrentCut.m_Text.m_Rich.Substring(0, displayLength);
            string invisibleText = m_CurrentCut.m_Text.m_Rich.Substring(displayLength);

            // Collects the visible part's tags except color tags and inline commands, in order, so
            // they can be repeated after the separator and the hidden rest keeps the same layout.
            string tempVisibleText = string.Empty;
            foreach (Match match in Regex.Matches(visibleText, ALL_TAG_PATTERN))
            {
                if (Regex.Match(match.Value, COLOR_TAG_PATTERN).Success || Regex.Match(match.Value, ORIGINAL_TAG_PATTERN).Success)
                {
                    continue;
                }
                tempVisibleText += match.Value;
            }
            // Tags from the hidden part, such as closing tags, are appended to the visible part so
            // each piece passed to the Text component stays balanced; inline commands are left
            // out.
            foreach (Match match in Regex.Matches(invisibleText, ALL_TAG_PATTERN))
            {
                if (Regex.Match(match.Value, ORIGINAL_TAG_PATTERN).Success)
                {
                    continue;
                }
                visibleText += match.Value;
            }

            // Color tags are removed from the hidden part so nothing overrides the separator
            // color.
            invisibleText = Regex.Replace(invisibleText, COLOR_TAG_PATTERN, string.Empty);

            foreach (Match match in Regex.Matches(visibleText, ALL_TAG_PATTERN))
            {
                if (Regex.Match(match.Value, ORIGINAL_TAG_PATTERN).Success == false)
                {
                    continue;
                }

                // Skips commands at or before the rich index of the previous count, so each fires
                // once as the reveal passes it; after Clean the previous count is -1, which maps
                // to -1, so all visible commands fire on the first update.
                if (match.Index <= m_CurrentCut.m_Text.PlainIndex2RichIndex(m_CurrentCut.m_DisplayCharacterCount))
                {
                    continue;
                }

                // Strips "<" and " />" and splits on '='; for example "<speed=0.1 />" gives
                // ["speed", "0.1"] and "<face=0=F />" gives ["face", "0", "F"].
                string[] values = match.Value.Replace("<", string.Empty).Replace(" />", string.Empty).Split('=');
                switch (values[0])
                {
                    case "wait":
                        m_Wait.Set(float.Parse(values[1]));
                        break;
                    case "speed":
                        m_CurrentCut.m_TextOutputInterval = float.Parse(values[1]);
                        break;
                    case "lipSync":
                        m_CurrentCut.m_LipSync.m_Speed = float.Parse(values[1]);
                        break;
                    case "face":
                        ParseCommandValue(int.Parse(values[1]), values[2], ChangeFace);
                        break;
                    case "motion":
                        ParseCommandValue(int.Parse(values[1]), values[2], ChangeMotion);
                        break;
                    case "shake":
                        string[] valuesShake = values[2].Split(',');
                        // Shake tag layout is
                        // "<shake=layers=wave,attack,sustain,release,x,y,z,frequency />", with
                        // layers separated by commas.
                        StartShake(values[1].Split(','), valuesShake[0], float.Parse(valuesShake[1]), float.Parse(valuesShake[2]), float.Parse(valuesShake[3]), new Vector3(float.Parse(valuesShake[4]), float.Parse(valuesShake[5]), float.Parse(valuesShake[6])), float.Parse(valuesShake[7]));
                        break;
                }
            }

            // Setting text
            m_CurrentCut.m_TextField.m_Text.text = string.Format("{0}{1}{2}{3}</color>",
                                                                 Regex.Replace(visibleText, ALL_TAG_PATTERN, (match) =>
                                                                {
                return Regex.Match(match.Value, ORIGINAL_TAG_PATTERN).Success == false ? match.Value : string.Empty;
                                                                }),
                                                                 SEPARATE_COLOR_TAG,
                                                                 tempVisibleText,
                                                                 Regex.Replace(invisibleText, ALL_TAG_PATTERN, (match) =>
                                                                               {
                return Regex.Match(match.Value, ORIGINAL_TAG_PATTERN).Success == false ? match.Value : string.Empty;
                                                                               }));

            // Stored only after the commands above ran, because their skip test compares against
            // the previous count.
            m_CurrentCut.m_DisplayCharacterCount = displayCharacterCount;

            // A cut whose lip sync pawn is not in the map leaves the previous lip sync pawn in
            // place.
            if (m_CurrentCut.m_LipSync.IsLipSync &&
                m_Paw_CharacterAll.ContainsKey(m_CurrentCut.m_LipSync.m_PawnNo) == true)
            {
                pawn = m_Paw_CharacterAll[m_CurrentCut.m_LipSync.m_PawnNo];
            }

            // Runs once per cut when the last character appears: shows the cursor and plays the
            // motions reserved by TextEndMotion.
            if (IsCompleteDisplayText == true)
            {
                ShowTapToNext();

                for (int i = 0; i < m_CurrentCut.m_EndMotionList.Count; ++i)
                {
                    var data = m_CurrentCut.m_EndMotionList[i];
                    ChangeMotion(data.m_PawnNo, data.m_Type, data.m_Speed);
                }
            }
            else
            {
                if (pawn != null)
                {
                    // During an inline wait the bus analyzer is switched off, so the peak check
                    // below stops the mouth.
                    if (0f < m_Wait.m_Counter)
                    {
                        CriAtom.SetBusAnalyzer(false);
                    }
                    else
                    {
                        if (pawn.LipSyncInterval != m_CurrentCut.m_LipSync.m_Speed)
                        {
                            pawn.LipSyncInterval = m_CurrentCut.m_LipSync.m_Speed;
                        }

                        // Attaches the named DSP bus setting and starts analysis only when the
                        // pawn is not already lip syncing.
                        if (pawn.IsDoingLipSync == false)
                        {
                            CriAtomEx.AttachDspBusSetting("DspBusSetting_0");
                            CriAtom.SetBusAnalyzer(true);
                        }
                    }
                }
            }
        }

        // Runs every update, even without a press: the mouth moves only while the talk voice plays
        // and the peak level of channel 0 on analyzer bus 1 is at least 0.05.
        CriAtomExAsr.BusAnalyzerInfo info = CriAtom.GetBusAnalyzerInfo(1);
        if (pawn != null)
        {
            if (!CMonoSingleton<CAdxManager>.Instance.IsPlayingVOICE(m_TalkCharacter) || info.peakLevels[0] < 0.05f)
            {
                pawn.StopLipSync();
            }
            else
            {
                pawn.StartLipSync();
            }
        }

        m_IsPressNextButton = false;
    }

    /// <summary>
    /// /スクリプトをチェック
    /// </summary>
    private void CheckStr()
    {
        // Cleans the cut, hides the cursor and stops voices, then executes entries in order; most
        // commands continue the loop, while FadeOut, FadeIn, Wait and any dialogue line return so
        // the script pauses there.
        m_CurrentCut.Clean();
        HideTapToNext();

        StopVOICE();

        while (m_CurrentLine < m_ScriptInfo.Length)
        {
            string infoStr = m_ScriptInfo[m_CurrentLine++];
            string comStr = string.Empty;
            string valStr = string.Empty;
            // Splits at the first ':' only, so a value may itself contain ':'; entries without ':'
            // have an empty command and fall through to the text handling.
            int splitIndex = infoStr.IndexOf(":");
            if (0 <= splitIndex)
            {
                comStr = infoStr.Substring(0, splitIndex);
                valStr = infoStr.Substring(splitIndex + 1);
            }

            // コマンドチェック
            switch (comStr)
            {
                case "SetBackground":
                    SetBackground(valStr);
                    continue;
                case "CameraPosition":
                    ParseCommandValue(valStr, (x, y, z) =>
                    {
                        m_CameraMode_Adventure.CameraTransform.Position = new Vector3(x, y, z);
                    });
                    continue;
                case "CameraRotation":
                    ParseCommandValue(valStr, (x, y, z) =>
                    {
                        m_CameraMode_Adventure.CameraTransform.Rotation = Quaternion.Euler(x, y, z);
                    });
                    continue;
                case "CameraZoom":
                    {
                        // Converts the scripted vertical field of view for the screen shape: at
                        // 1920x1080 the rate is about 1.0 so 60 stays 60, while at 4:3 the rate is
                        // about 1.334 so 60 becomes 80 after truncation to int.
                        float fTargetFovY = float.Parse(valStr);
                        float fTagetH = 1.7786666f; //高さは基準となる16:9に由来
                        float fDeviceAspectRatio = (float)Screen.width / (float)Screen.height;
                        float fCalculationRate = fTagetH / fDeviceAspectRatio;
                        int cameraFieldOfView = (int)(fCalculationRate * fTargetFovY);
                        m_CameraMode_Adventure.CameraTransform.FieldOfView = cameraFieldOfView;
                    }
                    continue;
                case "CameraLookAt":
                    // Value is "pawnNo=ratio"; it aims from the current camera position, so
                    // CameraPosition has to come first.
                    ParseCommandValue(valStr, CameraLookAt);
                    continue;
                case "SetCharacter":
                    ParseCommandValue(valStr, SetCharacter);
                    continue;
                case "ClearCharacterAll":
                    DestroyCharacterAll();
                    continue;
                case "CharacterPosition":
                    ParseCommandValue(valStr, SetCharacterPosition);
                    continue;
                case "CharacterRotation":
                    ParseCommandValue(valStr, SetCharacterRotation);
                    continue;
                case "ChangeFace":
                    ParseCommandValue(valStr, ChangeFace);
                    continue;
                case "ChangeMotion":
                    ParseCommandValue(valStr, ChangeMotion);
                    continue;
                case "ChangeLookAt":
                    ParseCommandValue(valStr, ChangeLookAt);
                    continue;
                case "ChancelLookAt":
                    ChancelLookAt(int.Parse(valStr));
                    continue;
                case "TextEndMotion":
                    // Reserved motions play when this cut's text completes; CheckStr's Clean
                    // discards them if the cut ends first.
                    ParseCommandValue(valStr, (pawnNo, motionType, speed) =>
                    {
                        m_CurrentCut.m_EndMotionList.Add(new CCurrentCut.CReserveInformation(pawnNo, motionType, speed));
                    });
                    continue;
                case "FadeOut":
                    ParseCommandValue(valStr, (layer, color, time) =>
                    {
                        StartFade(CAdvFadeManager.EFadeType.Out, layer, color, time);
                    });
                    // Stops reading here; FinishFadeAction later calls NextText and the following
                    // entries run. If no layer name contains the given string, no fade starts and
                    // the script waits for an ordinary press instead.
                    return;
                case "FadeIn":
                    ParseCommandValue(valStr, (layer, color, time) =>
                    {
                        StartFade(CAdvFadeManager.EFadeType.In, layer, color, time);
                    });
                    return;
                case "CharacterFadeOut":
                    ParseCommandValue(valStr, (pawnNo, color, time) =>
                    {
                        if (m_Paw_CharacterAll.ContainsKey(pawnNo) == false)
                        {
                            return;
                        }
                        m_FadeManager.FadeModel(CAdvFadeManager.EFadeType.Out, m_Paw_CharacterAll[pawnNo].gameObject, color, time);
                    });
                    continue;
                case "CharacterFadeIn":
                    ParseCommandValue(valStr, (pawnNo, color, time) =>
                    {
                        if (m_Paw_CharacterAll.ContainsKey(pawnNo) == false)
                        {
                            return;
                        }
                        // Switches the bust off and locks it before fading in, so the full model
                        // is what fades.
                        m_Paw_CharacterAll[pawnNo].SetActiveBust(false);
                        m_Paw_CharacterAll[pawnNo].SetAllowChangeBust(false);
                        m_FadeManager.FadeModel(CAdvFadeManager.EFadeType.In, m_Paw_CharacterAll[pawnNo].gameObject, color, time);
                    });
                    continue;
                case "PlayBGM":
                    PlayBGM(valStr);
                    continue;
                case "StopBGM":
                    StopBGM();
                    continue;
                case "PlayVOICE":
                    {
                        // Convert.ToInt32 throws on a non-numeric value; the id is kept so lip
                        // sync can follow this cue.
                        m_TalkCharacter = System.Convert.ToInt32(valStr);
                        PlayVOICE(m_TalkCharacter);
                    }
                    continue;
                case "StopVOICE":
                    StopVOICE();
                    continue;
                case "Wait":
                    // Auto-advance: the finish action raises the press flag, so the next cut loads
                    // when the time runs out; a press before that cancels the wait and advances
                    // directly.
                    m_Wait.Set(float.Parse(valStr), () =>
                    {
                        m_IsPressNextButton = true;
                    });
                    return;
                case "TextMode":
                    // Value is "target=On" or "target=Off"; any target containing "Talk" selects
                    // the talk field and anything else selects the telop field.
                    ParseCommandValue(valStr, (target, switching) =>
                    {
                        switch (switching)
                        {
                            case "On":
                                if (target.IndexOf("Talk") >= 0)
                                {
                                    m_CurrentCut.m_TextField = m_Talk;
                                    m_CurrentCut.isTelopMode = false;
                                    m_UpperButtonParent.ValidAction(obj => obj.SetActive(true));
                                }
                                else
                                {
                                    m_CurrentCut.m_TextField = m_Telop;
                                    m_CurrentCut.isTelopMode = true;
                                    m_UpperButtonParent.ValidAction(obj => obj.SetActive(false));
                                }
                                // Only "On" changes the active field; "Off" hides a window but
                                // keeps it as the target for the next dialogue line.
                                m_CurrentCut.m_TextField.m_Parent.SetActive(true);
                                break;
                            case "Off":
                                if (target.IndexOf("Talk") >= 0)
                                {
                                    m_Talk.m_Parent.SetActive(false);
                                }
                                else
                                {
                                    m_Telop.m_Parent.SetActive(false);
                                }
                                break;
                        }
                    });
                    continue;
                default:
                    break;
            }

            if (string.IsNullOrEmpty(infoStr) == false)
            {
                // Leading marks: '@' sets the speaker name on the active field, and "*1:" runs a
                // shake using the same layout as the inline tag but without the leading "shake=".
                switch (infoStr.Substring(0, 1))
                {
                    case "@"://名前表示
                        m_CurrentCut.m_TextField.m_Name.text = infoStr.Substring(1);
                        continue;
                    case "*":
                        switch (infoStr.Substring(1, 1))
                        {
                            case "1":
                                if (string.IsNullOrEmpty(valStr) == false)
                                {
                                    string[] values = valStr.Split('=');
                                    string[] valuesShake = values[1].Split(',');
                                    StartShake(values[0].Split(','), valuesShake[0], float.Parse(valuesShake[1]), float.Parse(valuesShake[2]), float.Parse(valuesShake[3]), new Vector3(float.Parse(valuesShake[4]), float.Parse(valuesShake[5]), float.Parse(valuesShake[6])), float.Parse(valuesShake[7]));
                                }
                                break;
                        }
                        // Any '*' line is consumed whatever digit follows, so it never shows as
                        // text.
                        continue;
                }

                // Header forms before ':' are "0.05" (interval), "0.05=2" (interval and lip sync
                // pawn 2 at speed 0), "0.05=2>0.1" (pawn 2 at speed 0.1) and "2>0.1" (lip sync
                // only); a dialogue line containing ':' therefore needs a header.
                if (string.IsNullOrEmpty(comStr) == false)
                {
                    string[] parts;
                    if (0 <= comStr.IndexOf('>'))
                    {
                        if (0 <= comStr.IndexOf('='))
                        {
                            parts = comStr.Split('=');
                            comStr = parts[0];
                            parts = parts[1].Split('>');
                        }
                        else
                        {
                            parts = comStr.Split('>');
                            comStr = string.Empty;
                        }

                        m_CurrentCut.m_LipSync.Set(int.Parse(parts[0]), float.Parse(parts[1]));
                    }
                    else
                    {
                        if (0 <= comStr.IndexOf('='))
                        {
                            parts = comStr.Split('=');
                            comStr = parts[0];
                            m_CurrentCut.m_LipSync.Set(int.Parse(parts[1]));
                        }
                    }
                    if (string.IsNullOrEmpty(comStr) == false)
                    {
                        m_CurrentCut.m_TextOutputInterval = float.Parse(comStr);
                    }
                }
                else
                {
                    // A line without ':' is shown whole; its interval stays zero, so it appears at
                    // once.
                    valStr = infoStr;
                }
                // Setting m_Rich also rebuilds the plain text and the plain-to-rich index map used
                // by the reveal.
                m_CurrentCut.m_Text.m_Rich = valStr;

                if (m_TextUpdateAction != null && m_CurrentCut.isTelopMode == false)
                {
                    m_TextUpdateAction(m_CurrentCut.m_TextField.m_Name.text,
                                        Regex.Replace(valStr, ALL_TAG_PATTERN, (match) =>
                                        {
                        return Regex.Match(match.Value, ORIGINAL_TAG_PATTERN).Success == false ? match.Value : string.Empty;
                                        }));
                }
                // Returns with the line loaded but not yet shown; UpdateScript reveals it from the
                // next update on.
                return;
            }
        }
    }

    /// <summary>
    /// 背景設定
    /// <param name="name"></param>
    /// </summary>
    private void SetBackground(string name)
    {
        // An empty name keeps the current background instead of clearing it.
        if (string.IsNullOrEmpty(name))
        {
            return;
        }

        foreach (Transform child in m_BackgroundParent.transform)
        {
            // Destroy is deferred to the end of the frame, so old children disappear before the
            // asynchronously loaded prefab is added.
            Destroy(child.gameObject);
        }

        // Loads asynchronously from "Prefabs/ScenarioBG/" plus the name; a null result leaves the
        // background empty.
        CMonoSingleton<CResourceManager>.Instance.LoadAsync<GameObject>("Prefabs/ScenarioBG/" + name, (bgResource) =>
        {
            if (bgResource != null)
            {
                var NewObj = GameObject.Instantiate(bgResource) as GameObject;
                NewObj.name = name;
                NewObj.transform.SetParent(m_BackgroundParent.transform);
                NewObj.transform.localPosition = Vector3.zero;
                NewObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
                NewObj.transform.localScale = Vector3.one;
            }
        });
    }

    /// <param name="value"></param>
    /// <param name="action"></param>
    private void ParseCommandValue(string value, Action<int, int, bool, int[]> action)
    {
        if (string.IsNullOrEmpty(value))
        {
            return;
        }

        // SetCharacter value "pawnNo=characterId[,virtual]>clothes"; for example
        // "0=1001,virtual>5,0,7" gives pawn 0, character 1001, isActual false and clothes [5, 0,
        // 7], and without '>' the clothes array stays null.
        string[] values = value.Split('=', '>');

        int[] clothesIds = null;
        if (2 < values.Length)
        {
            string[] clothesIdStrs = values[2].Split(',');
            clothesIds = new int[clothesIdStrs.Length];
            for (int i = 0; i < clothesIdStrs.Length; ++i)
            {
                clothesIds[i] = int.Parse(clothesIdStrs[i]);
            }
        }

        bool isActual = true;
        string[] characterStrs = values[1].Split(',');
        if( 1 < characterStrs.Length )
        {
            if( 0 <= characterStrs[1].IndexOf("virtual"))
            {
                isActual = false;
            }
        }

        action(int.Parse(values[0]), int.Parse(characterStrs[0]), isActual, clothesIds);
    }

    /// <param name="pawnNo"></param>
    /// <param name="characterId"></param>
    /// <param name="isActual"></param>
    /// <param name="clothesIds"></param>
    private void SetCharacter(int pawnNo, int characterId, bool isActual, int[] clothesIds)
    {
        // Without clothes ids the user's saved character is used; if that is missing, or clothes
        // were given, instance data is built with level 0 and up to three ids for tops, bottoms
        // and accessory.
        CEventPlayerPawn eventPlayerPawn = null;
        if (clothesIds == null)//サーバーデータを使用
        {
            IUserCharacterData data = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetCharacterData(characterId);

            Debug.Log("============================================");
            Debug.Log("character data == null " + (data == null)  );
            
            if (data != null)
            {
                Debug.Log("============================================");
                Debug.Log("here start");

                eventPlayerPawn = CEventPlayerPawn.InstantiateEventPlayerPawn(
                    false,
                    data,
                    null,
                    m_InitPos,
                    m_InitQua,
                    isActual,
                    false
                );
            }
        }

        // サーバーで取得できなかった(するはずがない)
        if (eventPlayerPawn == null)
        {
            Pb.CPBEventPlayerPawnInstData pbEventPlayerPawnInstData = new Pb.CPBEventPlayerPawnInstData();

            pbEventPlayerPawnInstData.charaId = characterId;
            pbEventPlayerPawnInstData.charaLevel = 0;//読み込み時点からレベルは必要ない

            if (clothesIds != null)
            {
                // Missing or non-positive ids become 0 and ids beyond the third are ignored; for
                // example [5] gives tops 5, bottoms 0 and accessory 0.
                for (int i = 0; i < 3; ++i)
                {
                    int clothesId = 0;
                    if (i < clothesIds.Length)
                    {
                        if (0 < clothesIds[i])
                        {
                            clothesId = clothesIds[i];
                        }
                    }

                    switch (i)
                    {
                        case 0:
                            pbEventPlayerPawnInstData.clothesIdTops = clothesId;
                            break;
                        case 1:
                            pbEventPlayerPawnInstData.clothesIdBottoms = clothesId;
                            break;
                        case 2:
                            pbEventPlayerPawnInstData.clothesIdAccessory0 = clothesId;
                            break;
                    }
                }
            }

            eventPlayerPawn = CEventPlayerPawn.InstantiateEventPlayerPawn(
                false,
                pbEventPlayerPawnInstData,
                null,
                m_InitPos,
                m_InitQua,
                isActual,
                false
            );
        }

        // Add throws if the pawn number is already taken.
        m_Paw_CharacterAll.Add(pawnNo, eventPlayerPawn);
    }

    /// <param name="value"></param>
    /// <param name="action"></param>
    private void ParseCommandValue(string value, Action<int, float> action)
    {
        if (string.IsNullOrEmpty(value))
        {
            return;
        }

        // Format "pawnNo=value", for example "1=0.5".
        string[] values = value.Split('=');
        action(int.Parse(values[0]), float.Parse(values[1]));
    }

    /// <param name="pawnNo"></param>
    /// <param name="ratio"></param>
    private void CameraLookAt(int pawnNo, float ratio)
    {
        if (m_Paw_CharacterAll.ContainsKey(pawnNo) == false)
        {
            return;
        }

        // Turns the camera toward the point the pawn returns for the ratio, measured from the
        // camera's current position.
        m_CameraMode_Adventure.CameraTransform.Rotation = Quaternion.LookRotation(m_Paw_CharacterAll[pawnNo].GetCameraLookAtPosition(ratio) - m_CameraMode_Adventure.CameraTransform.Position);
    }

    /// <param name="value"></param>
    /// <param name="action"></param>
    private void ParseCommandValue(string value, Action<float, float, float> action)
    {
        if (string.IsNullOrEmpty(value))
        {
            return;
        }

        string[] values;
        // Format "x,y,z"; extra values are ignored and fewer than three throw.
        values = value.Split(',');
        action(float.Parse(values[0]), float.Parse(values[1]), float.Parse(values[2]));
    }

    /// <param name="value"></param>
    /// <param name="action"></param>
    private void ParseCommandValue(string value, Action<int, float, float, float> action)
    {
        if (string.IsNullOrEmpty(value))
        {
            return;
        }

        string[] values = value.Split('=');
        // Format "pawnNo=x,y,z"; the pawn number is parsed inside the callback, after the three
        // floats.
        ParseCommandValue(values[1], (x, y, z) =>
        {
            action(int.Parse(values[0]), x, y, z);
        });
    }

    /// <param name="pawnNo"></param>
    /// <param name="posX"></param>
    /// <param name="posY"></param>
    /// <param name="posZ"></param>
    private void SetCharacterPosition(int pawnNo, float posX, float posY, float posZ)
    {
        if (m_Paw_CharacterAll.ContainsKey(pawnNo) == false)
        {
            return;
        }

        // Switches the bust off and locks it before moving the full model.
        m_Paw_CharacterAll[pawnNo].SetActiveBust(false);
        m_Paw_CharacterAll[pawnNo].SetAllowChangeBust(false);
        m_Paw_CharacterAll[pawnNo].transform.localPosition = new Vector3(posX, posY, posZ);
    }

    /// <param name="pawnNo"></param>
    /// <param name="rotX"></param>
    /// <param name="rotY"></param>
    /// <param name="rotZ"></param>
    private void SetCharacterRotation(int pawnNo, float rotX, float rotY, float rotZ)
    {
        if (m_Paw_CharacterAll.ContainsKey(pawnNo) == false)
        {
            return;
        }

        m_Paw_CharacterAll[pawnNo].transform.localRotation = Quaternion.Euler(rotX, rotY, rotZ);
    }

    /// <param name="value"></param>
    /// <param name="action"></param>
    private void ParseCommandValue(string value, Action<int, string, float?> action)
    {
        if (string.IsNullOrEmpty(value))
        {
            return;
        }

        // Format "pawnNo=type[>speed]", for example "0=F>0.3"; inline face and motion tags bypass
        // this and call the next overload directly.
        string[] values = value.Split('=');
        ParseCommandValue(int.Parse(values[0]), values[1], action);
    }

    /// <param name="pawnNo"></param>
    /// <param name="value"></param>
    /// <param name="action"></param>
    private void ParseCommandValue(int pawnNo, string value, Action<int, string, float?> action)
    {
        if (string.IsNullOrEmpty(value))
        {
            return;
        }

        // Without '>' the speed is null, so the callee takes its path without a speed value.
        if (value.IndexOf('>') < 0)
        {
            action(pawnNo, value, null);
        }
        else
        {
            string[] sizes = value.Split('>');
            action(pawnNo, sizes[0], float.Parse(sizes[1]));
        }
    }

    /// <param name="pawnNo"></param>
    /// <param name="faceType"></param>
    /// <param name="speed"></param>
    private void ChangeFace(int pawnNo, string faceType, float? speed = null)
    {
        if (m_Paw_CharacterAll.ContainsKey(pawnNo) == false)
        {
            return;
        }

        CEventPlayerPawn eventPlayerPawn = m_Paw_CharacterAll[pawnNo];
        if (speed.HasValue)
        {
            // The face name is mapped through CEventPlayerAnimator.StringToExpression, with or
            // without the transition speed.
            eventPlayerPawn.ChangeExpressionWithMouth(CEventPlayerAnimator.StringToExpression(faceType), speed.Value);
        }
        else
        {
            eventPlayerPawn.ChangeExpressionWithMouth(CEventPlayerAnimator.StringToExpression(faceType));
        }
    }

    /// <param name="pawnNo"></param>
    /// <param name="motionType"></param>
    /// <param name="speed"></param>
    private void ChangeMotion(int pawnNo, string motionType, float? speed = null)
    {
        if (m_Paw_CharacterAll.ContainsKey(pawnNo) == false)
        {
            return;
        }

        Debug.Log("ChangeMotion:" + pawnNo + ">" + motionType);

        CEventPlayerPawn eventPlayerPawn = m_Paw_CharacterAll[pawnNo];
        // With a speed only the posture changes; without one the bust is switched on around the
        // posture change and bust changes are allowed again. Reserved end motions take the same
        // path.
        if (speed.HasValue)
        {
            eventPlayerPawn.PlayerAnimator.ChangePosture(CEventPlayerAnimator.StringToPosture(motionType), speed.Value);

        }
        else
        {
            eventPlayerPawn.SetActiveBust(true);
            eventPlayerPawn.PlayerAnimator.ChangePosture(CEventPlayerAnimator.StringToPosture(motionType));
            eventPlayerPawn.SetAllowChangeBust(true);
        }
    }

    /// <param name="pawnNo"></param>
    /// <param name="targetPawnNo"></param>
    /// <param name="bornName"></param>
    /// <param name="eyePos"></param>
    private void ChangeLookAt(int pawnNo, int targetPawnNo, string bornName, float[] eyePos)
    {
        if (m_Paw_CharacterAll.ContainsKey(pawnNo) == false)
        {
            return;
        }

        Debug.Log("ChageLookAt == " + pawnNo + " Taret = " + targetPawnNo + " born = " + bornName);
        CEventPlayerPawn eventPlayerPawn = m_Paw_CharacterAll[pawnNo];

        Transform tareget = null;

        // The bone is searched by name among the target pawn's children; a missing target pawn or
        // bone leaves the target null, and look-at is still enabled with it.
        if (m_Paw_CharacterAll.ContainsKey(targetPawnNo) == true)
        {
            CEventPlayerPawn targetEventPlayerPawn = m_Paw_CharacterAll[targetPawnNo];

            GameObject boneObj = targetEventPlayerPawn.gameObject.FindInChildren(bornName, true);

            if (boneObj.IsValid() == true)
            {
                tareget = boneObj.transform;
            }
        }

        // Anything other than exactly four eye values becomes four zeros.
        if (eyePos == null || eyePos.Length != 4)
        {
            eyePos = new float[4];
        }

        if (tareget == null)
        {
            Debug.Log("Tareget Born NULL");
        }
        eventPlayerPawn.SetLookAtParam(true, tareget, eyePos[0], eyePos[1], eyePos[2], eyePos[3]);
    }

    private void ChancelLookAt(int pawnNo)
    {
        if (m_Paw_CharacterAll.ContainsKey(pawnNo) == false)
        {
            return;
        }
        Debug.Log("Chancel Look At " + pawnNo);
        CEventPlayerPawn eventPlayerPawn = m_Paw_CharacterAll[pawnNo];

        // Only disables look-at; the parameters set by ChangeLookAt are left on the pawn.
        eventPlayerPawn.ChangeEnableLookAt(false);
    }

    /// <param name="value"></param>
    /// <param name="action"></param>
    private void ParseCommandValue(string value, Action<int, int, string, float[]> action)
    {
        if (string.IsNullOrEmpty(value))
        {
            return;
        }

        // Format "pawnNo=targetPawnNo>bone>a,b,c,d", which splits on '=' and '>' into four pieces.
        string[] values = value.Split('=', '>');
        string[] eyeString = values[3].Split(',');

        float[] eyeParam = new float[4];

        // Fewer than four eye values leave the rest at 0 and more than four throw, so the array
        // handed on always has length 4.
        for (int i = 0; i < eyeString.Length; ++i)
        {
            eyeParam[i] = float.Parse(eyeString[i]);
            Debug.Log("Float ==== " + eyeParam[i].ToString());
        }

        action(int.Parse(values[0]), int.Parse(values[1]), values[2], eyeParam);
    }

    /// <param name="value"></param>
    /// <param name="action"></param>
    private void ParseCommandValue(string value, Action<string, Color, float> action)
    {
        if (string.IsNullOrEmpty(value))
        {
            return;
        }

        // Format "layer=r,g,b>time", for example "L=0,0,0>1.5" for black over 1.5 s; components
        // are in the 0 to 1 range and alpha is 1.
        string[] values = value.Split('=', '>');
        ParseCommandValue(values[1], (r, g, b) =>
        {
            action(values[0], new Color(r, g, b), float.Parse(values[2]));
        });
    }

    /// <param name="value"></param>
    /// <param name="action"></param>
    private void ParseCommandValue(string value, Action<int, Color, float> action)
    {
        if (string.IsNullOrEmpty(value))
        {
            return;
        }

        // Same layout with a pawn number instead of a layer name.
        string[] values = value.Split('=', '>');
        ParseCommandValue(values[1], (r, g, b) =>
        {
            action(int.Parse(values[0]), new Color(r, g, b), float.Parse(values[2]));
        });
    }

    /// <param name="type"></param>
    /// <param name="layerString"></param>
    /// <param name="color"></param>
    /// <param name="time"></param>
    private void StartFade(CAdvFadeManager.EFadeType type, string layerString, Color color, float time)
    {
        // The first layer whose enum name contains the string wins, so the matching depends on
        // enum order and an empty string picks the first layer.
        foreach (CAdvFadeManager.EFadeLayer layer in Enum.GetValues(typeof(CAdvFadeManager.EFadeLayer)))
        {
            if (layer.ToString().Contains(layerString) == false)
            {
                continue;
            }
            // Clears any press and raises the fade flag so UpdateScript stays idle until
            // FinishFadeAction.
            m_IsPressNextButton = false;
            m_IsFade = true;
            m_FadeManager.StartFade(type, layer, color, time, FinishFadeAction);
            HideTapToNext();
            break;
        }
    }

    private void FinishFadeAction()
    {
        m_IsFade = false;
        // Raises the press flag so the update after the fade runs CheckStr on the entries after
        // the fade command.
        NextText();
    }

    /// <param name="bgmName"></param>
    private bool PlayBGM(string bgmName)
    {
        // A value contained in a common BGM's enum name plays that track; otherwise the value must
        // be a numeric id, and Convert.ToInt32 throws if it is not.
        foreach (CAdxManager.ECommonBGM bgm in Enum.GetValues(typeof(CAdxManager.ECommonBGM)))
        {
            if (bgm.ToString().Contains(bgmName) == false)
            {
                continue;
            }
            CMonoSingleton<CAdxManager>.Instance.PlayCommonBGM(bgm, true);
            return true;
        }
        return CMonoSingleton<CAdxManager>.Instance.PlayBGM(Convert.ToInt32(bgmName));
    }

    private void StopBGM()
    {
        CMonoSingleton<CAdxManager>.Instance.StopBGM();
    }

    /// <param name="cueID"></param>
    private bool PlayVOICE(int cueID)
    {
        // Always returns false, whatever the network playback does.
        CMonoSingleton<CAdxManager>.Instance.PlayVOICENetwork(cueID);
        return false;
    }

    private void StopVOICE()
    {
        CMonoSingleton<CAdxManager>.Instance.StopVOICE_All();
    }

    /// <param name="value"></param>
    /// <param name="action"></param>
    private void ParseCommandValue(string value, Action<string, string> action)
    {
        if (string.IsNullOrEmpty(value))
        {
            return;
        }

        // Format "first=second"; a value without '=' throws on the second index.
        string[] values = value.Split('=');
        action(values[0], values[1]);
    }

    /// <param name="layerStrings"></param>
    /// <param name="waveType"></param>
    /// <param name="attackTime"></param>
    /// <param name="sustainTime"></param>
    /// <param name="releaseTime"></param>
    /// <param name="magnitude"></param>
    /// <param name="frequence"></param>
    private void StartShake(string[] layerStrings, string waveType, float attackTime, float sustainTime, float releaseTime, Vector3 magnitude, float frequence)
    {
        foreach (string layerString in layerStrings)
        {
            //layerStringで個別指定があった場合
            if (layerString.IndexOf("Model") >= 0)
            {
                foreach (ECameraShakeWaveShape wave in Enum.GetValues(typeof(ECameraShakeWaveShape)))
                {
                    if (wave.ToString().Contains(waveType) == false)
                    {
                        continue;
                    }

                    CCameraShakeParams shakeParam = new CCameraShakeParams();
                    shakeParam.eWaveShape = wave;
                    shakeParam.attackTime = attackTime;
                    shakeParam.sustainTime = sustainTime;
                    shakeParam.releaseTime = releaseTime;
                    // Camera magnitudes are divided by 1000: a scripted (10, 20, 0) becomes (0.01,
                    // 0.02, 0).
                    shakeParam.positionXMagnitude = magnitude.x / 1000.0f;
                    shakeParam.positionYMagnitude = magnitude.y / 1000.0f;
                    shakeParam.positionZMagnitude = magnitude.z / 1000.0f;
                    shakeParam.frequency = frequence;

                    m_CameraModShake.Shake(shakeParam);
                    break;
                }
            }
            else
            {
                // Other layers shake a UI object: the active text window if the name contains
                // "Text", otherwise the background, for attack + sustain + release seconds (0.1 +
                // 0.5 + 0.2 = 0.8) with the magnitude unscaled.
                CShake.Set(layerString.IndexOf("Text") < 0 ? m_BackgroundParent : m_CurrentCut.m_TextField.m_Parent, attackTime + sustainTime + releaseTime, magnitude);
            }
        }
    }

    /// <summary>
    /// 次へ
    /// </summary>
    public void NextText()
    {
        // Only raises the flag; the next UpdateScript decides whether the press finishes the
        // reveal or advances the script.
        m_IsPressNextButton = true;
    }

    /// <summary>
    /// テキストを再ロード
    /// </summary>
    /// <param name="text"></param>
    public void ReloadText(TextAsset text)
    {
        // クリア
        Dispose();

        // SetText stores the new asset after Dispose unloaded the old one, then LoadText splits it
        // and rewinds; CheckStr is not called, so the new first cut loads on a later press once
        // the current text is complete.
        SetText(text);
        LoadText();
    }

    /// <summary>
    /// 次のテキストのためのカーソルを表示
    /// </summary>
    private void ShowTapToNext()
    {
        // Restarts the delayed positioning and places the cursor once now; the coroutine places it
        // again and shows it after the layout updates.
        if (showTapToNextCoroutine != null)
        {
            StopCoroutine(showTapToNextCoroutine);
        }
        showTapToNextCoroutine = StartCoroutine(Coroutine_SetTapToNextPosition());

        // テキストがすでに出力された後なので、位置補正だけしておく
        SetTapToNextPosition();
    }

    /// <summary>
    /// 次のテキストのためのカーソルを非表示
    /// </summary>
    private void HideTapToNext()
    {
        // Stopping the coroutine first keeps a pending show from bringing the cursor back after it
        // was hidden.
        if (showTapToNextCoroutine != null)
        {
            StopCoroutine(showTapToNextCoroutine);
        }
        tapToNextGameObject.SetActive(false);
    }

    /// <summary>
    /// TapToNextの位置補正用コルーチン
    /// </summary>
    /// <returns>The position to next.</returns>
    private System.Collections.IEnumerator Coroutine_SetTapToNextPosition()
    {
        // テキストがすべて表示された1フレーム後に位置補正する
        yield return new WaitForSeconds(Time.deltaTime);
        // Waits about one frame's time so the text generator has laid out the finished line before
        // the cursor is positioned.
        SetTapToNextPosition();
        tapToNextGameObject.SetActive(true);
    }

    /// <summary>
    /// TapToNextの位置補正
    /// </summary>
    private void SetTapToNextPosition()
    {
        // ３点リーダーを作る関係上、改行コードが末尾にふくまれることを考慮して、
        // 色トグルで表示していない区切り文字列の位置をさがす
        var text = m_CurrentCut.m_TextField.m_Text;
        string textStr = text.text;
        // First looks for the separator between two closing color tags, then for the bare
        // separator followed by "</color>"; subtracting one gives the index of the character just
        // before the match.
        int lastIndex = textStr.LastIndexOf("</color>" + SEPARATE_COLOR_TAG + "</color>");

        if(lastIndex < 0)
            lastIndex = textStr.LastIndexOf(SEPARATE_COLOR_TAG + "</color>");
        
        // 1文字ずれるので補正
        lastIndex--;
        if (lastIndex < 0 || lastIndex >= textStr.Length)
        {
            HideTapToNext();
            return;
        }

        // 後方に改行文字が含まれていたらずらす
        if (textStr[lastIndex] == '\n')
        {
            lastIndex--;
        }
        // Steps back over a trailing "\n" and then "\r", so a line ending in a line break puts the
        // cursor after the last visible character.
        if (textStr[lastIndex] == '\r')
        {
            lastIndex--;
        }

        // テキストの最後の文字位置を取得
        TextGenerator tg = text.cachedTextGenerator;
        IList<UICharInfo> tgCharacters = tg.characters;
        // The string index is used directly as an index into the generator's characters; out of
        // range hides the cursor.
        if (lastIndex < 0 || lastIndex >= tgCharacters.Count)
        {
            HideTapToNext();
            return;
        }
        Vector2 cursorPos = tg.characters[lastIndex].cursorPos;

        // 表示位置補正
        Vector2 parentRectScale = m_Talk.m_Text.rectTransform.lossyScale;
        // Divides the character position by the talk text's lossy scale and adds an (80, -20)
        // offset; the talk text's scale is used even when the telop field is active.
        tapToNext.anchoredPosition = new Vector2( cursorPos.x / parentRectScale.x , cursorPos.y / parentRectScale.y) + new Vector2(80,-20);
    }

    /// <summary>
    /// 背景表示切替
    /// </summary>
    public void SetBackgroundVisible(bool visible)
    {
        // Toggles only the parent, so the loaded background and any shake state remain.
        m_BackgroundParent.gameObject.SetActive(visible);
    }
    #endregion
    #endregion

    #region サブインスタンスフィールド変数
    /// <summary>
    /// Id from the name "Adventure"; Start registers and activates the adventure mode under it.
    /// </summary>
    public static readonly int CamModeId_Adventure = CCameraController.NameToId("Adventure");

    [Serializable]
    public class CTextField
    {
        /// <summary>
        /// Parent is the window that TextMode shows and hides, m_Text gets the revealed line and
        /// m_Name the speaker from '@' lines.
        /// </summary>
        public GameObject m_Parent;
        public Text m_Text;
        public Text m_Name;
    }

    private class CWaitParameter
    {
        public float m_Counter;
        /// <summary>
        /// Null for inline wait tags, so those waits only pause the reveal; the Wait command sets
        /// an action that advances the script.
        /// </summary>
        public Action m_FinishActon;

        /// <param name="counter"></param>
        /// <param name="finishAction"></param>
        public void Set(float counter, Action finishAction = null)
        {
            m_Counter = counter;
            m_FinishActon = finishAction;
        }
    }

    private class CCurrentCut
    {
        public float m_TextOutputInterval;
        public float m_LastDisplayPassTime;
        public int m_DisplayCharacterCount;
        public CTextField m_TextField;
        public bool isTelopMode;

        /// <summary>
        /// Field initializers run before the constructor body, so Clean finds the text, lip sync
        /// and list objects already created.
        /// </summary>
        public CCurrentCut()
        {
            Clean();
        }

        public void Clean()
        {
            // Assigning an empty string also empties the plain text and the index map, which makes
            // IsCompleteDisplayText true.
            m_Text.m_Rich = string.Empty;
            m_TextOutputInterval = 0f;
            m_LastDisplayPassTime = 0f;
            // -1 means nothing is shown yet; UpdateScript treats it as 0 and it maps to rich index
            // -1 for the command skip test.
            m_DisplayCharacterCount = -1;
            m_LipSync.Clear();

            m_EndMotionList.Clear();
        }

        #region Sub Instance Field Variable
        public CRichTextString m_Text = new CRichTextString();

        public CLipSync m_LipSync = new CLipSync();

        /// <summary>
        /// 終了テキストの表示が完了したときにモーションを再生するリソース
        /// </summary>
        public List<CReserveInformation> m_EndMotionList = new List<CReserveInformation>();
        #endregion

        #region Sub Instance
        public class CRichTextString
        {
            /// <summary>
            /// ベースリッチテキスト文字列
            /// </summary>
            private string m_BaseRichText = string.Empty;

            /// <summary>
            /// Plain text is the rich text with every tag removed, inline commands included.
            /// </summary>
            private string m_TempPlainText = string.Empty;

            /// <summary>
            /// Maps each plain index to the rich index of the same character.
            /// </summary>
            private Dictionary<int, int> m_IndexDictionary = new Dictionary<int, int>();

            /// <summary>
            /// Gets or sets the m_ rich.
            /// </summary>
            /// <value>The m_ rich.</value>
            public string m_Rich
            {
                get
                {
                    return m_BaseRichText;
                }

                set
                {
                    m_BaseRichText = value;
                    m_TempPlainText = Regex.Replace(value, ALL_TAG_PATTERN, string.Empty);

                    m_IndexDictionary.Clear();
                    int indexP = 0, indexD = 0;
                    // Walks both strings forward, matching each plain character to its next
                    // occurrence in the rich text; for "<b>Hi</b>" the plain text is "Hi", with 0
                    // mapped to 3 and 1 mapped to 4.
                    while (indexP < m_TempPlainText.Length)
                    {
                        char cP = m_TempPlainText[indexP];
                        for (; indexD < m_BaseRichText.Length; ++indexD)
                        {
                            char cD = m_BaseRichText[indexD];
                            if (cP == cD)
                            {
                                m_IndexDictionary[indexP] = indexD;// table[plainIndex]=richIndex
                                break;
                            }
                        }

                        ++indexP;
                        ++indexD;
                    }
                }
            }

            /// <summary>
            /// Gets the m_ plain.
            /// </summary>
            /// <value>The m_ plain.</value>
            public string m_Plain
            {
                get
                {
                    return m_TempPlainText;
                }
            }

            /// <summary>
            /// Plains the index2 rich index.
            /// </summary>
            /// <returns>The index2 rich index.</returns>
            /// <param name="plainIndex">Plain index.</param>
            public int PlainIndex2RichIndex(int plainIndex)
            {
                if (m_IndexDictionary.ContainsKey(plainIndex))
                {
                    return m_IndexDictionary[plainIndex];
                }

                // One past the last plain index maps to the full rich length, so "<b>Hi</b>" with
                // index 2 returns 9; any other unknown index returns -1.
                return (m_IndexDictionary.Count == plainIndex) ? m_BaseRichText.Length : -1;
            }
        }

        public class CLipSync
        {
            public float m_Speed = 0f;
            /// <summary>
            /// int.MaxValue marks "no lip sync target", which IsLipSync tests and Clear restores.
            /// </summary>
            public int m_PawnNo = int.MaxValue;

            /// <summary>
            /// Gets a value indicating whether this instance is lip sync.
            /// </summary>
            /// <value><c>true</c> if this instance is lip sync; otherwise, <c>false</c>.</value>
            public bool IsLipSync
            {
                get
                {
                    return m_PawnNo != int.MaxValue;
                }
            }

            /// <summary>
            /// Set the specified pawnNo and speed.
            /// </summary>
            /// <param name="pawnNo">Pawn no.</param>
            /// <param name="speed">Speed.</param>
            public void Set(int pawnNo, float speed = 0f)
            {
                // Speed defaults to 0 for the "interval=pawn" header form without '>'.
                m_PawnNo = pawnNo;
                m_Speed = speed;
            }

            /// <summary>
            /// Clear this instance.
            /// </summary>
            public void Clear()
            {
                Set(int.MaxValue, 0f);
            }
        }

        public class CReserveInformation
        {
            public int m_PawnNo;
            public string m_Type;
            /// <summary>
            /// Null speed sends the reserved motion through ChangeMotion's path without a speed,
            /// which also switches the bust on.
            /// </summary>
            public float? m_Speed;

            public CReserveInformation(int pawnNo, string type, float? speed)
            {
                m_PawnNo = pawnNo;
                m_Type = type;
                m_Speed = speed;
            }
        }
        #endregion
    }

    private class CShake : MonoBehaviour
    {
        #region Static Method
        /// <summary>
        /// Set the specified targetObject, time and magnitude.
        /// </summary>
        /// <param name="targetObject">Target object.</param>
        /// <param name="time">Time.</param>
        /// <param name="magnitude">Magnitude.</param>
        public static void Set(GameObject targetObject, float time, Vector3 magnitude)
        {
            // Adds the component on first use; Awake then records the object's local position at
            // that moment as the rest position.
            targetObject.GetOrAddComponent<CShake>().Shake(time, magnitude);
        }
        #endregion

        #region Member Variable
        /// <summary>
        /// The m_ origin position.
        /// </summary>
        private Vector3 m_OriginPosition;
        #endregion

        #region MonoBehaviour
        private void Awake()
        {
            // Records the rest position only once, when the component is added; because EndShake
            // destroys the component, each new shake records the position afresh.
            m_OriginPosition = transform.localPosition;
        }

        private void OnDestroy()
        {
            // Puts the object back at rest when the component goes away, including after EndShake.
            transform.localPosition = m_OriginPosition;
        }
        #endregion

        #region Overridable Method
        /// <summary>
        /// Shake the specified time and magnitude.
        /// </summary>
        /// <param name="time">Time.</param>
        /// <param name="magnitude">Magnitude.</param>
        public void Shake(float time, Vector3 magnitude)
        {
            // Stops an earlier shake and snaps back to rest first, so overlapping shakes never
            // drift from the rest position.
            iTween.Stop(gameObject, "shake");
            transform.localPosition = m_OriginPosition;
            // When the iTween shake completes it calls EndShake on this object, which removes the
            // component and, through OnDestroy, restores the rest position.
            iTween.ShakePosition(gameObject, iTween.Hash("time", time, "amount", magnitude, "isanchoredposition", true, "oncomplete", "EndShake", "oncompletetarget", gameObject));
        }

        private void EndShake()
        {
            Destroy(this);
        }
        #endregion
    }
    #endregion

    #region 次へカーソル
    /// <summary>
    /// showTapToNextの終了コルーチン用
    /// </summary>
    private Coroutine showTapToNextCoroutine;

    /// <summary>
    /// 次への矢印
    /// </summary>
    [SerializeField]
    private RectTransform tapToNext;

    /// <summary>
    /// 次のレス矢印表示制御用GameObject
    /// </summary>
    [SerializeField]
    private GameObject tapToNextGameObject;
    #endregion
}
