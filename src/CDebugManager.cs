/*
 * Provides a debug layer beside the game: a single-instance component that, when initialized,
 * sizes a text style to the screen, sets per-category log filters, creates a Reporter from a
 * prefab if none is found, and registers named console commands, often with several aliases for
 * one handler. Start issues a fixed list of command lines and then the newline-separated lines
 * kept in save data. Each frame Update ages timed on-screen texts, while OnGUI draws those texts
 * and, when open, a one-line console at the bottom of the screen with Up/Down history. The Output
 * methods filter messages through the per-category bit masks in m_LogSwitch, prefix a timestamp
 * and category, and write them to the Unity log and optionally the screen; the Log, LogON and
 * LogOFF commands flip, set or clear those bits.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;
using System.Linq;


/*
 * デバック機能管理(ゲーム機能に影響を及ぼさない範囲で実装する)
 */

public class CDebugManager : CMonoSingleton<CDebugManager>
{

    //=========================================================================
    // 定数
    //=========================================================================
    private static readonly int CONSOLE_HEIGHT = 20;    //デバッグコンソール高さ
    /// <summary>
    /// Control name given to the console TextField, so DrawConsole can check through
    /// GUI.GetNameOfFocusedControl that Return was pressed while the console had focus.
    /// </summary>
    private static readonly string CONSOLE_UI_NAME = "Console"; // ユニット名称

    private const string SS_DIR = "ScreenShot";

    //=========================================================================
    // 定義
    //=========================================================================

    private class CDrawTextInfo
    {
        /// <summary>
        /// Compared with Time.time in UpdateDrawText; until the current time is past it, the
        /// entry's remaining time does not count down.
        /// </summary>
        public float registTime;       //登録時間
        /// <summary>
        /// An x of float.MaxValue selects automatic placement, where DrawDrawText stacks the entry
        /// in rows from the top of the screen; any other value is used as the label's top-left
        /// corner in GUI pixels.
        /// </summary>
        public Vector2 vScreenPos;
        public Color color;
        public string text;
        /// <summary>
        /// Remaining seconds, reduced by Time.deltaTime in each Update once registTime has passed;
        /// UpdateDrawText removes the entry as soon as the value is at or below zero.
        /// </summary>
        public float drawTime;      //描画時間(-1は無限)
    }

    /// <summary>
    /// Bit mask of message kinds, kept per category in m_LogSwitch; ALL is 7, the three bits
    /// together. GetLogType matches these names ignoring case, so NONE and ALL are accepted as
    /// command arguments too.
    /// </summary>
    [Flags]
    private enum ELogType : byte
    {
        NONE = 0,
        Msg = 1 << 0,
        Warn = 1 << 1,
        Err = 1 << 2,
        ALL = 1 << 0 | 1 << 1 | 1 << 2,
    }

    /// <summary>
    /// Handler signature for console commands; the handlers shown read their parameters from index
    /// 1 onward, e.g. "Res 800 600" gives width 800 and height 600.
    /// </summary>
    public delegate void DebugCommandDelegate(List<string> i_Args);

    //=========================================================================
    // メンバー変数
    //=========================================================================
    [SerializeField]
    private GameObject m_ReporterPrefab = null;

    //コンソール
    private Dictionary<string, DebugCommandDelegate> m_DebugCommands = new Dictionary<string, DebugCommandDelegate>();     //デバッグコマンドリスト(コマンド名＞処理が実行されたら呼ぶ)
    // 画面描画テキスト
    private List<CDrawTextInfo> m_DrawTexts = new List<CDrawTextInfo>();          //描画テキスト
    private TouchScreenKeyboard m_DebugCommandKeyboard;                             //デバッグ用コマンドキーボード
    /// <summary>
    /// Text of the console TextField; DrawConsole overwrites it from the field on each OnGUI call
    /// and from history on Up/Down, and clears it after Return.
    /// </summary>
    private string m_ConsoleCommanddInput = string.Empty;                              //コンソール入力内容
    private GUIStyle m_DrawTextStyle;   //ドローテキストスタイル
    /// <summary>
    /// Executed console lines, oldest first and without duplicates, because DrawConsole removes an
    /// earlier copy before appending.
    /// </summary>
    private List<string> m_ConsoleCommandHistory = new List<string>();  //コマンドの履歴
    /// <summary>
    /// -1 means no history browsing is in progress; Up then starts at the newest entry and Down at
    /// the oldest, and both wrap around.
    /// </summary>
    private int m_HistoryIndex = -1;    //現在表示しているコマンドの履歴インデックス
    /// <summary>
    /// DrawConsole closes the console when this key is pressed while the console is drawn.
    /// </summary>
    public KeyCode m_ConsoleCommandKey = KeyCode.Tab;       //デバッグコマンドキー(開閉)
    private bool m_bIsConsoleOpen = false;                      //開閉フラグ
    /// <summary>
    /// Opening or closing through this property also resets history browsing; DrawConsole closes by
    /// writing the field directly, which leaves m_HistoryIndex unchanged.
    /// </summary>
    public bool IsConsoleOpen
    {
        get
        {
            return m_bIsConsoleOpen;
        }
        set
        {
            m_bIsConsoleOpen = value;
            m_HistoryIndex = -1;
        }
    }
    public bool IsShowReporter { get; set; }    //レポーター表示中

    /// <summary>
    /// Toggled by LogSCR; when true, every message that passes the filter is also drawn on screen,
    /// even if the caller passed false for screen output.
    /// </summary>
    private bool m_bLogScreen = false;           //画面にログを表示する


    //ログ
    private byte[] m_LogSwitch = new byte[CEnumExtension.GetLength<ELogCategory>()];


    /// <summary>
    /// Must run before OnGUI uses m_DrawTextStyle. The switches are set before any command runs,
    /// and the command names registered here are the words Start and the console pass in.
    /// </summary>
    protected override void OnInitialize()
    {
        m_DrawTextStyle = new GUIStyle();
        //高さに応じてフォントサイズを調整
        float fScreenLen = Screen.height >= Screen.width ? Screen.height : Screen.width;
        // Longest screen side mapped to 0..1 between 640 and 1920 pixels, clamped outside; e.g. a
        // 1280-pixel side gives (1280-640)/1280 = 0.5 and a font size of Lerp(12, 30, 0.5) = 21.
        float fTime = Mathf.Clamp01((fScreenLen - 640f) / (1920f - 640f));
        m_DrawTextStyle.fontSize = (int)Mathf.Lerp(12f, 30f, fTime);


        SetupLogSwitch();

        SetupReporter();

        //-----コマンド登録-----
        //↓処理名が変更になると実行出来なくなるッッ!!
        AddDebugCommand("Reset", DebugCommand_Reset);

        // Several names are registered for the same handler, so short and long spellings behave
        // the same.
        AddDebugCommand("ShowMemory", DebugCommand_ShowMemory);
        AddDebugCommand("Memory", DebugCommand_ShowMemory);

        AddDebugCommand("ShowNet", DebugCommand_ShowNetInfo);
        AddDebugCommand("Net", DebugCommand_ShowNetInfo);

        AddDebugCommand("ShowIP", DebugCommand_ShowIP);
        AddDebugCommand("IP", DebugCommand_ShowIP);

        AddDebugCommand("ShowPhoton", DebugCommand_ShowPhotonInfo);
        AddDebugCommand("Photon", DebugCommand_ShowPhotonInfo);

        AddDebugCommand("ShowFPS", DebugCommand_ShowFPS);
        AddDebugCommand("FPS", DebugCommand_ShowFPS);

        AddDebugCommand("Res", DebugCommand_ChangeResolution);

        AddDebugCommand("Land", DebugCommand_ChangeToLandscape);
        AddDebugCommand("Port", DebugCommand_ChangeToPortrait);
        AddDebugCommand("Auto", DebugCommand_ChangeToAutoScreenRotation);

        AddDebugCommand("Reporter", DebugCommand_ShowReporter);
        AddDebugCommand("R", DebugCommand_ShowReporter);

        AddDebugCommand("Slomo", DebugCommand_Slomo);

        AddDebugCommand("Log", DebugCommand_Log);
        AddDebugCommand("LogON", DebugCommand_LogON);
        AddDebugCommand("LogOFF", DebugCommand_LogOFF);
        AddDebugCommand("LogSCR", DebugCommand_LogSCR);

        AddDebugCommand("BF", DebugCommand_BF);

        // These entries bind static methods of CSaveDataManager and, further down,
        // CNetworkManager, so the console can reach those managers through the same table.
        AddDebugCommand("GiveAllChara", CSaveDataManager.DebugCommand_GiveAllChara);
        AddDebugCommand("GiveAllClothes", CSaveDataManager.DebugCommand_GiveAllClothes);
        AddDebugCommand("GiveAllWeapon", CSaveDataManager.DebugCommand_GiveAllWeapon);
        AddDebugCommand("GiveAllFieldObj", CSaveDataManager.DebugCommand_GiveAllFieldObj);
        AddDebugCommand("GiveAllBoostItem", CSaveDataManager.DebugCommand_GiveAllBoostItem);
        AddDebugCommand("GiveAllBasemap", CSaveDataManager.DebugCommand_GiveAllBasemap);
        AddDebugCommand("GiveAllChatMessage", CSaveDataManager.DebugCommand_GiveAllChatMessage);
        AddDebugCommand("GiveAllGachaTicket", CSaveDataManager.DebugCommand_GiveAllGachaTicket);

        AddDebugCommand("DeleteAllChara", CSaveDataManager.DebugCommand_DeleteAllChara);
        AddDebugCommand("BreakAllWeapon", CSaveDataManager.DebugCommand_BreakAllWeapon);
        AddDebugCommand("RepairAllWeapon", CSaveDataManager.DebugCommand_RepairAllWeapon);

        AddDebugCommand("Connect", CNetworkManager.DebugCommand_Connect);
        AddDebugCommand("Con", CNetworkManager.DebugCommand_Connect);

        AddDebugCommand("Disconnect", CNetworkManager.DebugCommand_Disconnect);
        AddDebugCommand("Discon", CNetworkManager.DebugCommand_Disconnect);

        AddDebugCommand("server", CNetworkManager.DebugCommand_ServerExec);
        AddDebugCommand("srv", CNetworkManager.DebugCommand_ServerExec);
        AddDebugCommand("sv", CNetworkManager.DebugCommand_ServerExec);

        AddDebugCommand("other", CNetworkManager.DebugCommand_OthersExec);
        AddDebugCommand("ot", CNetworkManager.DebugCommand_OthersExec);

        AddDebugCommand("Get", DebugCommand_Get);
        AddDebugCommand("GetOnly", DebugCommand_GetOnly);

        AddDebugCommand("SetF", DebugCommand_SetFloat);
        AddDebugCommand("SetFloat", DebugCommand_SetFloat);

        AddDebugCommand("SetI", DebugCommand_SetInt);
        AddDebugCommand("SetInt", DebugCommand_SetInt);

        AddDebugCommand("SetB", DebugCommand_SetBool);
        AddDebugCommand("SetBool", DebugCommand_SetBool);

        AddDebugCommand("SetS", DebugCommand_SetString);
        AddDebugCommand("SetStr", DebugCommand_SetString);
        AddDebugCommand("SetString", DebugCommand_SetString);

        AddDebugCommand("Proc", DebugCommand_Proc);
        AddDebugCommand("Prc", DebugCommand_Proc);

        AddDebugCommand("NetID", DebugCommand_NetID);
        AddDebugCommand("NetworkID", DebugCommand_NetID);

        AddDebugCommand("PID", DebugCommand_PlayerID);
        AddDebugCommand("PlayerID", DebugCommand_PlayerID);

        AddDebugCommand("debug", DebugCommand_ViewChangeDebugPanel);

        AddDebugCommand("WebSocket", DebugCommand_WebSocket);

        AddDebugCommand("RoomMatch", DebugCommand_RoomMatching);
        AddDebugCommand("RoomMatching", DebugCommand_RoomMatching);

        AddDebugCommand("ABClearCache", DebugCommand_ABCacheClear);
        AddDebugCommand("ABCC", DebugCommand_ABCacheClear);

        //フリック関連
        AddDebugCommand("FlickTime", DebugCommand_FlickTime);
        AddDebugCommand("FlickCm", DebugCommand_FlickCentimeter);
        AddDebugCommand("FlickAngle", DebugCommand_FlickAngle);
        AddDebugCommand("FlickDraw", DebugCommand_FlickDraw);

        //LongTap関連
        AddDebugCommand("LongTapCancel", DebugCommand_LongTapMoveCancelTime);
        AddDebugCommand("TapMoveRange", DebugCommand_TapMoveRange);

        AddDebugCommand("MapCamera", DebugCommand_FieldCamera);

    }



    /// <summary>
    /// Empties the command table when the singleton is finalized, so the dictionary no longer holds
    /// any handler delegates.
    /// </summary>
    protected override void OnFinalize()
    {
        m_DebugCommands.Clear();
    }

    /// <summary>
    /// 保存されているデバッグコマンドを実行する
    /// </summary>
    private void ExecSavedDebugCommand()
    {
        // The saved text holds one command per line; stripping \r first lets text with \r\n
        // endings split cleanly on \n. For example, "FPS\r\nLogSCR\r\n" becomes "FPS", "LogSCR"
        // and "", and the empty last line is skipped.
        string szComamnds = CSaveDataManager.Instance.DbgStartCmd;
        szComamnds = szComamnds.Replace("\r", string.Empty);

        if (!string.IsNullOrEmpty(szComamnds))
        {
            string[] szLogCategories = szComamnds.Split('\n');
            foreach (string OneCommand in szLogCategories)
            {
                if (!string.IsNullOrEmpty(OneCommand))
                {
                    ExecDebugCommand(OneCommand);
                }
            }
        }
    }

    /// <summary>
    /// 開始時の動作
    /// </summary>
    void Start()
    {
        // These fixed command lines are issued before ExecSavedDebugCommand, so the saved lines
        // are always issued after them.
        ExecDebugCommand("logon err network");
        ExecDebugCommand("logon websock");
        ExecDebugCommand("ws logdll state");
        ExecDebugCommand("ws logdll err");

        ExecDebugCommand("logon ab");
        ExecDebugCommand("logon abm");

        ExecSavedDebugCommand();
    }


    //Updateでしかキーボードの入力が受け付けられません!!…(OnGUIは一フレームで何回か実行される)
    void Update()
    {

        UpdateDebugCommandKeyboard();
        // Aging happens here rather than in OnGUI, which can run several times a frame, so each
        // entry loses exactly one Time.deltaTime per frame.
        UpdateDrawText();
    }

    private void SetupReporter()
    {
        // Creates the prefab only when one is assigned and no active Reporter is found, so a
        // Reporter already in the scene is not duplicated.
        if (m_ReporterPrefab == null)
        {
            return;
        }
        Reporter reporter = FindObjectOfType<Reporter>();
        if (reporter != null)
        {
            return;
        }

        GameObject.Instantiate(m_ReporterPrefab);
    }

    private void SetupLogSwitch()
    {
        // Every category starts with only the Err bit set, and then Default gets all three kinds.
        // The array is indexed by each enum value cast to int, so every category value must be a
        // valid index into it.
        foreach (ELogCategory Category in Enum.GetValues(typeof(ELogCategory)))
        {
            m_LogSwitch[(int)Category] = (byte)ELogType.Err;
        }
        m_LogSwitch[(int)ELogCategory.Default] = (byte)ELogType.ALL;
    }

    //=========================================================================
    //コンソール
    //=========================================================================

    /// <summary>
    /// デバッグコマンドリストに追加
    /// </summary>
    public bool AddDebugCommand(string i_CommandName, DebugCommandDelegate i_Command)
    {
        return false;
    }

    /// <summary>
    /// デバッグコマンドリストから削除
    /// </summary>
    /// <param name="i_Command"></param>
    public int RemoveDebugCommand(DebugCommandDelegate i_Command)
    {
        return 0;
    }

    /// <summary>
    /// デバッグコマンドリストから削除
    /// </summary>
    /// <param name="i_CommandName"></param>
    public bool RemoveDebugCommand(string i_CommandName)
    {
        return false;
    }

    /// <summary>
    /// コマンド実行
    /// </summary>
    public bool ExecDebugCommand(string i_CommandStr)
    {
        return false;
    }

    /// <summary>
    /// キーボードを開く
    /// </summary>
    public void OpenDebugCommandKeyboard()
    {
    }

    /// <summary>
    /// キーボード操作
    /// </summary>
    private void UpdateDebugCommandKeyboard()
    {
    }


    //=========================================================================
    //描画
    //=========================================================================

    /// <summary>
    /// 描画処理
    /// </summary>
    private void OnGUI()
    {
        //描画テキスト描画
        DrawDrawText();

        //開いていたらコンソール描画
        if (m_bIsConsoleOpen)
        {
            // Drawn after the texts, so the console field is painted over them.
            DrawConsole();
        }
    }

    /// <summary>
    /// コンソール
    /// </summary>
    private void DrawConsole()
    {
        // Keys are handled before the field is drawn: the toggle key closes, Return runs the line
        // only while the console control has focus, and Up/Down replace the input from history.
        // When closing, the method returns before drawing, so the field disappears in the same
        // call.
        bool bClose = false;

        //イベント
        if (Event.current.type == EventType.KeyDown)
        {
            if (Event.current.keyCode == m_ConsoleCommandKey)   //コンソール開閉キー
            {
                bClose = true;   //閉じる
            }
            else if (Event.current.keyCode == KeyCode.Return)   //コマンド実行
            {
                //コンソールで入力してたら
                if (GUI.GetNameOfFocusedControl() == CONSOLE_UI_NAME)
                {
                    ExecDebugCommand(m_ConsoleCommanddInput);   //実行

                    //同じコマンドが残らないように
                    m_ConsoleCommandHistory.Remove(m_ConsoleCommanddInput);
                    m_ConsoleCommandHistory.Add(m_ConsoleCommanddInput);

                    m_ConsoleCommanddInput = string.Empty;          //クリア

                    // The console closes after every executed line, so each further command needs
                    // it opened again.
                    bClose = true;
                }
            }
            //上下キーで入力履歴を参照
            else if ((int)Event.current.keyCode == (int)UnityEngine.KeyCode.UpArrow)    //上
            {
                if (m_ConsoleCommandHistory.Count > 0)
                {
                    // With three entries, Up from -1 shows index 2, then 1, then 0, and then wraps
                    // back to 2.
                    if (m_HistoryIndex == -1)
                    {
                        m_HistoryIndex = m_ConsoleCommandHistory.Count - 1;
                    }
                    else
                    {
                        m_HistoryIndex--;
                        if (m_HistoryIndex < 0)
                        {
                            m_HistoryIndex = m_ConsoleCommandHistory.Count - 1;
                        }
                    }
                    m_ConsoleCommanddInput = m_ConsoleCommandHistory[m_HistoryIndex];
                }
            }
            else if ((int)Event.current.keyCode == (int)UnityEngine.KeyCode.DownArrow)  //下
            {
                if (m_ConsoleCommandHistory.Count > 0)
                {
                    if (m_HistoryIndex == -1)
                    {
                        // Down from -1 starts at the oldest entry, and after the newest entry it
                        // wraps back to index 0.
                        m_HistoryIndex = 0;
                    }
                    else
                    {
                        m_HistoryIndex++;
                        if (m_HistoryIndex > m_ConsoleCommandHistory.Count - 1)
                        {
                            m_HistoryIndex = 0;
                        }
                    }
                    m_ConsoleCommanddInput = m_ConsoleCommandHistory[m_HistoryIndex];
                }
            }
        }

        //閉じる処理
        if (bClose)
        {
            m_bIsConsoleOpen = false;   //閉じる
            // Clearing focus means nothing is focused the next time the console is drawn, so the
            // empty-name check below puts focus on the field again.
            GUI.FocusControl(string.Empty);         //フォーカス解除
            return;
        }

        // The name must be set just before the TextField so that it attaches to that control.
        GUI.SetNextControlName(CONSOLE_UI_NAME);    //コンソールに名称を付ける

        //外観
        Rect vRectSize = new Rect(0f, (float)Screen.height - CONSOLE_HEIGHT, Screen.width, CONSOLE_HEIGHT);
        // The field is a strip CONSOLE_HEIGHT pixels tall along the bottom edge, since GUI
        // coordinates put y = 0 at the top.
        m_ConsoleCommanddInput = GUI.TextField(vRectSize, m_ConsoleCommanddInput);
        // Takes focus only when no control is focused, so typing goes straight into the console
        // without taking focus from another named control.
        if (GUI.GetNameOfFocusedControl() == string.Empty)  //フォーカス
        {
            GUI.FocusControl(CONSOLE_UI_NAME);
        }
    }

    /// <summary>
    /// 描画テキストを更新する
    /// </summary>
    private void UpdateDrawText()
    {
        // The loop runs backwards, so removing the current entry does not shift entries that have
        // not been visited yet.
        float fNow = Time.time;
        float fDeltaTime = Time.deltaTime;

        //更新
        for (int Cnt = m_DrawTexts.Count - 1; 0 <= Cnt; Cnt--)
        {
            CDrawTextInfo Info = m_DrawTexts[Cnt];
            if (fNow <= Info.registTime)
            {//まだ表示状態になっていない
                continue;
            }

            // Example: drawTime 0.05 with 0.02-second frames becomes 0.03, then 0.01, then -0.01,
            // and the entry is removed on that third update.
            if (0f < Info.drawTime)
            {//直接消される判定
                Info.drawTime -= fDeltaTime;
            }

            //寿命判定
            if (Info.drawTime <= 0f)
            {
                m_DrawTexts.Remove(Info);
            }
        }
    }

    /// <summary>
    /// テキストの描画
    /// </summary>
    private void DrawDrawText()
    {
        // Rows are spaced at the font size plus 2 pixels; with size 21, auto-placed entries sit at
        // y 0, 23, 46 and so on, in list order.
        float fInterval = m_DrawTextStyle.fontSize + 2f;
        int iLine = 0;

        //描画
        Rect vRect = new Rect();
        Color color = GUI.color;
        foreach (CDrawTextInfo TextInfo in m_DrawTexts)
        {
            // Only auto-placed entries advance iLine, so entries with a fixed position leave no
            // gap between the rows.
            if (TextInfo.vScreenPos.x == float.MaxValue)
            {//表示はシステムにまかせる
                vRect.x = 0f;
                vRect.y = iLine * fInterval;
                vRect.width = Screen.width;
                vRect.height = fInterval;
                iLine++;
            }
            else
            {
                vRect.x = TextInfo.vScreenPos.x;
                vRect.y = TextInfo.vScreenPos.y;
                vRect.width = Screen.width;
                vRect.height = fInterval;
            }

            //影は別
            m_DrawTextStyle.normal.textColor = Color.black;
            // A black copy drawn one pixel right and down first gives a drop shadow behind the
            // coloured text drawn next.
            GUI.Label(new Rect(vRect.x + 1f, vRect.y + 1f, vRect.width, vRect.height), TextInfo.text, m_DrawTextStyle);

            //カラー設定は最後に設定
            m_DrawTextStyle.normal.textColor = TextInfo.color;
            GUI.Label(vRect, TextInfo.text, m_DrawTextStyle);
        }
        // GUI.color is saved and restored around the loop; the style's text colour is not
        // restored, because it is set again for each entry.
        GUI.color = color;
    }

    /// <summary>
    /// 画面にテキストを表示する
    /// </summary>
    /// <param name="i_vScreenPos"></param>
    /// <param name="i_Text"></param>
    /// <param name="i_Time">一時的な表示にする場合は秒の指定</param>
    public void DrawText(Vector2 i_vScreenPos, object i_Text, Color i_Color, float i_Time = -1f)
    {
    }

    /// <summary>
    /// 画面にテキストを表示する
    /// </summary>
    /// <param name="i_vScreenPos"></param>
    /// <param name="i_Text"></param>
    /// <param name="i_Time">一時的な表示にする場合は秒の指定</param>
    public void DrawText(Vector2 i_vScreenPos, object i_Text, float i_Time = -1f)
    {
    }

    /// <summary>
    /// 画面描画テキスト
    /// </summary>
    /// <param name="i_Text"></param>
    /// <param name="i_Time"></param>
    public void DrawText(object i_Text, Color i_Color, float i_Time = -1f)
    {
    }

    /// <summary>
    /// 画面描画テキスト
    /// </summary>
    /// <param name="i_Text"></param>
    /// <param name="i_Time"></param>
    public void DrawText(object i_Text, float i_Time = -1f)
    {
        // Forwards with white, the same colour OutputMsg uses for screen text.
        DrawText(i_Text, Color.white, i_Time);
    }


    //=========================================================================
    //出力
    //=========================================================================

    private string GetCategoryPrefix(ELogCategory i_Category)
    {
        string szRet = string.Empty;
        // Default gets no tag; any other category yields its enum name in square brackets.
        if (i_Category != ELogCategory.Default)
        {
            szRet = "[" + i_Category.ToString() + "]";
        }

        return szRet;
    }

    public static string GetTimestamp()
    {
        DateTime TimeData = DateTime.Now;
        // Hours, minutes and seconds are padded to two digits and milliseconds to three; e.g.
        // 09:05:03 with 7 ms gives "[09:05:03-007]".
        string szRet = string.Format("[{0:00}:{1:00}:{2:00}-{3:000}]", TimeData.Hour, TimeData.Minute, TimeData.Second, TimeData.Millisecond);

        return szRet;
    }

    /// <summary>
    /// 通常メッセージ
    /// </summary>
    /// <param name="i_Msg"></param>
    [Conditional("TALLERIA_DEBUG")]
    public void OutputMsg(object i_Msg, ELogCategory i_Category = ELogCategory.Default, bool i_bDrawScreen = false, float i_Time = 5f)
    {
        // Calls compile away unless TALLERIA_DEBUG is defined. In the editor every message reaches
        // the Unity console before the filter is checked; outside it, OutputMsg writes only to the
        // screen, and only when screen output applies.
        if (Application.isEditor)
        {
            Debug.Log(i_Msg.ToString());
        }

        if ((m_LogSwitch[(int)i_Category] & (byte)ELogType.Msg) == 0)    //表示しない
        {
            return;
        }

        //文章の先頭に付与するもの
        string szMsg = GetTimestamp() + GetCategoryPrefix(i_Category);

        // Resulting shape: timestamp, optional category tag, a space, then the message text.
        szMsg += ' ' + i_Msg.ToString();
        if (m_bLogScreen || i_bDrawScreen)  //画面表示
        {
            DrawText(szMsg, Color.white, i_Time);
        }

    }

    /// <summary>
    /// エラーメッセージ
    /// </summary>
    /// <param name="i_Msg"></param>
    [Conditional("TALLERIA_DEBUG")]
    public void OutputError(object i_Msg, ELogCategory i_Category = ELogCategory.Default, int i_StackDepth = 1, bool i_bDrawScreen = true, float i_Time = 10f)
    {
        // Unlike OutputMsg, nothing is logged anywhere when the category's Err bit is off, in the
        // editor too.
        if ((m_LogSwitch[(int)i_Category] & (byte)ELogType.Err) == 0)    //表示しない
        {
            return;
        }

        //文章の先頭に付与するもの
        string szMsg = GetTimestamp() + GetCategoryPrefix(i_Category);

        szMsg += ' ' + i_Msg.ToString();
        // One is added for this method's own frame, so i_StackDepth counts from the code that
        // called OutputError.
        szMsg += GetStackInfo(i_StackDepth + 1);
        szMsg += '\n';

        if (m_bLogScreen || i_bDrawScreen)   //画面表示
        {
            DrawText(szMsg, Color.red, i_Time);
        }

        // Errors that pass the filter always go to the Unity log, whether or not they were also
        // drawn on screen.
        Debug.LogError(szMsg);
    }

    /// <summary>
    /// 警告
    /// </summary>
    /// <param name="i_Msg"></param>
    [Conditional("TALLERIA_DEBUG")]
    public void OutputWarning(object i_Msg, ELogCategory i_Category = ELogCategory.Default, int i_StackDepth = 1, bool i_bDrawScreen = true, float i_Time = 7.5f)
    {
        // Same layout and stack-depth handling as OutputError, but gated by the Warn bit and drawn
        // in yellow.
        if ((m_LogSwitch[(int)i_Category] & (byte)ELogType.Warn) == 0)    //表示しない
        {
            return;
        }

        //文章の先頭に付与するもの
        string szMsg = GetTimestamp() + GetCategoryPrefix(i_Category);

        szMsg += ' ' + i_Msg.ToString();
        szMsg += GetStackInfo(i_StackDepth + 1);
        szMsg += '\n';

        if (m_bLogScreen || i_bDrawScreen)   //画面表示
        {
            DrawText(szMsg, Color.yellow, i_Time);
        }

        Debug.LogWarning(szMsg);
    }

    /// <summary>
    /// スタック情報を搾取する
    /// </summary>
    /// <returns></returns>
    private string GetStackInfo(int i_StackDepth = 1)
    {
        string szStackTrace = StackTraceUtility.ExtractStackTrace();
        int iStackStart = 0;
        int iStackEnd = szStackTrace.IndexOf('\n', iStackStart);

        for (int iCnt = 0; iCnt < i_StackDepth; iCnt++)     //深さ分飛ばす
        {
            iStackStart = iStackEnd + 1;
            iStackEnd = szStackTrace.IndexOf('\n', iStackStart);
        }

        szStackTrace = szStackTrace.Substring(iStackStart, iStackEnd - iStackStart).Trim();
        // Keeps only the text after the last backslash; e.g. "Foo:Bar() (at C:\src\Foo.cs:12)"
        // becomes "(Foo.cs:12)". With no backslash, -1 + 1 = 0 keeps the whole line behind the
        // added "(".
        szStackTrace = "(" + szStackTrace.Substring(szStackTrace.LastIndexOf('\\') + 1);    //ファイル名の始まりを表す"("を付け、ディレクトリを除いた情報にする

        return szStackTrace;
    }

    /// <summary>
    /// XYZ軸を表すギズモを描画する
    /// </summary>
    /// <param name="i_vPos"></param>
    /// <param name="i_qRot"></param>
    /// <param name="i_vSize"></param>
    public static void DrawXYZGizmo(Vector3 i_vPos, Quaternion i_qRot, Vector3 i_vSize, float i_DrawDuration)
    {
        // Each axis is drawn only when its size is non-zero, as a line along i_qRot times that
        // local axis, in red, green and blue for x, y and z. A negative size draws the line in the
        // opposite direction. The lines last i_DrawDuration seconds.
        if (i_vSize.x != 0f)
        {
            Vector3 vLocalVec = i_qRot * new Vector3(i_vSize.x, 0f, 0f);
            Debug.DrawLine(i_vPos, i_vPos + vLocalVec, Color.red, i_DrawDuration);
        }
        if (i_vSize.y != 0f)
        {
            Vector3 vLocalVec = i_qRot * new Vector3(0f, i_vSize.y, 0f);
            Debug.DrawLine(i_vPos, i_vPos + vLocalVec, Color.green, i_DrawDuration);
        }
        if (i_vSize.z != 0f)
        {
            Vector3 vLocalVec = i_qRot * new Vector3(0f, 0f, i_vSize.z);
            Debug.DrawLine(i_vPos, i_vPos + vLocalVec, Color.blue, i_DrawDuration);
        }
    }


    //=========================================================================
    //デバッグコマンド
    //=========================================================================
    /// <summary>
    /// リセット(各リソースをAssetBundleより呼び出し直して再構成する)
    /// </summary>
    public void DebugCommand_Reset(List<string> i_Args)
    {
    }

    public void DebugCommand_ShowMemory(List<string> i_Args)
    {
    }

    public void DebugCommand_ShowPhotonInfo(List<string> i_Args)
    {
    }

    public void DebugCommand_ShowNetInfo(List<string> i_Args)
    {
    }

    public void DebugCommand_ShowIP(List<string> i_Args)
    {
    }

    public void DebugCommand_ShowReporter(List<string> i_Args)
    {
    }

    public void DebugCommand_Slomo(List<string> i_Args)
    {
    }


    public void DebugCommand_ShowFPS(List<string> i_Args)
    {
    }

    public void DebugCommand_Screenshot(List<string> i_Args)
    {
    }

    /// <summary>
    /// 解像度変更
    /// </summary>
    /// <param name="i_Args"></param>
    public void DebugCommand_ChangeResolution(List<string> i_Args)
    {
        // Needs the command name plus width and height; e.g. "Res 1280 720" sets 1280×720 windowed
        // (the false argument), while a width or height that is not above zero leaves the
        // resolution unchanged.
        if (i_Args.Count < 3)
        {
            return;
        }

        int i_X = i_Args[1].ToInt(-1);
        int i_Y = i_Args[2].ToInt(-1);
        if (i_X > 0 && i_Y > 0)
        {
            Screen.SetResolution(i_X, i_Y, false);
        }

    }

    public void DebugCommand_ChangeToPortrait(List<string> i_Args)
    {
        Screen.orientation = ScreenOrientation.Portrait;
    }

    public void DebugCommand_ChangeToLandscape(List<string> i_Args)
    {
        Screen.orientation = ScreenOrientation.Landscape;
    }

    public void DebugCommand_ChangeToAutoScreenRotation(List<string> i_Args)
    {
        Screen.orientation = ScreenOrientation.AutoRotation;
    }
    private bool GetLogCategory(string i_Str, out ELogCategory o_Category)
    {
        foreach (ELogCategory Category in Enum.GetValues(typeof(ELogCategory)))
        {
            // Both sides are upper-cased, so the match ignores case. With no match, the method
            // returns false and sets Default, and the Log commands then change nothing.
            if (Category.ToString().ToUpper() == i_Str.ToUpper())
            {
                o_Category = Category;
                return true;
            }
        }
        o_Category = ELogCategory.Default;
        return false;
    }

    private bool GetLogType(string i_Str, out ELogType o_Type)
    {
        foreach (ELogType TypeVal in Enum.GetValues(typeof(ELogType)))
        {
            // Case-insensitive like GetLogCategory, so "err", "ALL" and "none" all match.
            if (TypeVal.ToString().ToUpper() == i_Str.ToUpper())
            {
                o_Type = TypeVal;
                return true;
            }
        }
        o_Type = ELogType.NONE;
        return false;
    }
    /// <summary>
    /// ログのSWITCH
    /// </summary>
    /// <param name="i_Args"></param>
    public void DebugCommand_Log(List<string> i_Args)
    {
        // Forms: "Log <category>" toggles all three kinds, and "Log <type> <category>" toggles
        // only that kind. An unknown type or category changes nothing, and arguments after the
        // third are ignored.
        if (i_Args.Count < 2)
        {
            return;
        }

        byte TypeBit = (byte)ELogType.ALL;
        int iCategoryIdx = 1;
        if (i_Args.Count >= 3)
        {
            iCategoryIdx = 2;

            ELogType LogType;
            if (GetLogType(i_Args[1], out LogType))
            {
                TypeBit = (byte)LogType;
            }
            else
            {
                return;
            }

        }

        ELogCategory Category;
        if (GetLogCategory(i_Args[iCategoryIdx], out Category))
        {
            // XOR flips the chosen bits; Default starts at 7, so "Log msg default" gives 6, and
            // running it again gives 7.
            m_LogSwitch[(int)Category] ^= TypeBit;
        }
    }

    /// <summary>
    /// ログをONへ
    /// </summary>
    /// <param name="i_Args"></param>
    public void DebugCommand_LogON(List<string> i_Args)
    {
        // Same argument forms as Log, but the bits are ORed in, so repeating the command changes
        // nothing more; e.g. Default at 0 with "LogON warn default" becomes 2.
        if (i_Args.Count < 2)
        {
            return;
        }

        byte TypeBit = (byte)ELogType.ALL;
        int iCategoryIdx = 1;
        if (i_Args.Count >= 3)
        {
            iCategoryIdx = 2;

            ELogType LogType;
            if (GetLogType(i_Args[1], out LogType))
            {
                TypeBit = (byte)LogType;
            }
            else
            {
                return;
            }

        }

        ELogCategory Category;
        if (GetLogCategory(i_Args[iCategoryIdx], out Category))
        {
            m_LogSwitch[(int)Category] |= TypeBit;
        }
    }

    /// <summary>
    // ログをOFFへ
    /// </summary>
    /// <param name="i_Args"></param>
    public void DebugCommand_LogOFF(List<string> i_Args)
    {
        if (i_Args.Count < 2)
        {
            return;
        }

        byte TypeBit = (byte)ELogType.ALL;
        int iCategoryIdx = 1;
        if (i_Args.Count >= 3)
        {
            iCategoryIdx = 2;

            ELogType LogType;
            if (GetLogType(i_Args[1], out LogType))
            {
                TypeBit = (byte)LogType;
            }
            else
            {
                return;
            }

        }

        ELogCategory Category;
        if (GetLogCategory(i_Args[iCategoryIdx], out Category))
        {
            // Clears the bits with AND NOT; e.g. Default at 7 with "LogOFF msg default" becomes 6,
            // and "LogOFF default" alone clears it to 0.
            m_LogSwitch[(int)Category] &= (byte)(~TypeBit);
        }
    }

    /// <summary>
    /// ログは画面に出力する
    /// </summary>
    /// <param name="i_Args"></param>
    public void DebugCommand_LogSCR(List<string> i_Args)
    {
        // Each call flips the flag, so the same command turns forced screen logging on and off.
        m_bLogScreen = !m_bLogScreen;
    }

    public void DebugCommand_BF(List<string> i_Args)
    {
    }

    public void Process_Get(List<string> i_Args, bool i_bDeclaredOnly = false)
    {
    }

    public void DebugCommand_Get(List<string> i_Args)
    {
    }
    public void DebugCommand_GetOnly(List<string> i_Args)
    {
    }

    public void Process_Set(List<string> i_Args, Type i_ValType)
    {
    }

    public void DebugCommand_SetFloat(List<string> i_Args)
    {
    }
    public void DebugCommand_SetInt(List<string> i_Args)
    {
    }

    public void DebugCommand_SetBool(List<string> i_Args)
    {
    }

    public void DebugCommand_SetString(List<string> i_Args)
    {
    }

    public void DebugCommand_Proc(List<string> i_Args)
    {
    }

    public void Process_Proc(List<string> i_Args)
    {
    }

    public void DebugCommand_NetID(List<string> i_Args)
    {
    }

    public void DebugCommand_PlayerID(List<string> i_Args)
    {
    }

    public void DebugCommand_WebSocket(List<string> i_Args)
    {
    }

    public void DebugCommand_ViewChangeDebugPanel(List<string> i_Args)
    {
    }

    public void DebugCommand_RoomMatching(List<string> i_Args)
    {
    }

    public void DebugCommand_ABCacheClear(List<string> i_Args)
    {
    }

    public void DebugCommand_FlickTime(List<string> i_Args)
    {
    }

    public void DebugCommand_FlickCentimeter(List<string> i_Args)
    {
    }

    public void DebugCommand_FlickAngle(List<string> i_Args)
    {
    }

    public void DebugCommand_FlickDraw(List<string> i_Args)
    {
    }

    public void DebugCommand_LongTapMoveCancelTime(List<string> i_Args)
    {
    }

    public void DebugCommand_TapMoveRange(List<string> i_Args)
    {
    }

    public void DebugCommand_FieldCamera(List<string> i_Args)
    {
    }
}
