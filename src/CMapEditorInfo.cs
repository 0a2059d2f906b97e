using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 맵 에디터 매치정보
/// </summary>
public class CMapEditorInfo : AGameInfoOutGame
{
    /// <summary>
    /// 상태
    /// </summary>
    public enum EState
    {
        Editing,            // 편집
    }

    /// <summary>
    /// 상태
    /// </summary>
    private EState m_State;
    public EState State { get { return m_State; } }

    /// <summary>
    /// 맵정보
    /// </summary>
    private CUserMapInfo m_MapInfo;     public CUserMapInfo MapInfo { get { return m_MapInfo; } }

    /// <summary>
    /// 컨트롤러
    /// </summary>
    private CMapEditorController m_Controller;  public CMapEditorController Controller { get { return m_Controller; } }

    /// <summary>
    /// 맵에디터 종료버튼을 눌렀는지 설정된다.
    /// </summary>
    private bool m_bExitMapEditor;      public bool ExitMapEditor { set { m_bExitMapEditor = value; } }
   
    /// <summary>
    /// 현재 맵 에디터 
    /// </summary>
    protected static CMapEditorInfo s_CurrentMapEditorInfo;
    public static CMapEditorInfo CurrentEditor { get { return s_CurrentMapEditorInfo; } }

    /// <summary>
    /// 필수 컴포넌트 추가
    /// </summary>
    protected override void AddEssentialComponents()
    {
        // The map info is created only once; the assignment happens inside the callback, so
        // m_MapInfo remains null if CheckValidAction does not invoke it.
        if (m_MapInfo.IsNull())
            gameObject.AddComponent<CUserMapInfo_Editor>().CheckValidAction(MapInfo =>
            {
                m_MapInfo = MapInfo;
            });
    }

    /// <summary>
    /// 로딩 완료
    /// </summary>
    protected override void OnSceneLoaded()
    {
        base.OnSceneLoaded();

        if(Camera.main != null)
        {
            // 카메라 컨트롤러
            CCameraController cameraController = Camera.main.gameObject.GetComponent<CCameraController>();
            if (cameraController == null)
                Camera.main.gameObject.AddComponent<CCameraController>();
        }

        // 컨트롤러 추가
        if (m_Controller == null)
            m_Controller = gameObject.AddComponent<CMapEditorController>();
    }

    /// <summary>
    /// Base process
    /// </summary>
    /// <returns></returns>
    protected override IEnumerator BaseProcessCoroutine()
    {
        // 기본 설정
        yield return StartCoroutine(base.BaseProcessCoroutine());
    }

    /// <summary>
    /// Game process
    /// </summary>
    /// <returns></returns>
    protected override IEnumerator GameProcessCoroutine()
    {
        StartMatch();

        // 오프라인 모드 설정
        CMonoSingleton<CNetworkManager>.Instance.OfflineMode = true;
        
        // wait for offlinemode initailizaition
        while (!CMonoSingleton<CNetworkManager>.Instance.IsInRoom)
        {
            Debug.Log("Wait for offlinemode initialization.");
            yield return new WaitForSeconds(0.5f);
        }


        // 컨트롤러 설정
        if (!m_bExitMapEditor)
        {
            // 유닛 초기화
            m_Controller.CheckValidAction(ctrl =>
            {
                ctrl.InitializeMap();
            } );

            // Wait for endgame
            yield return StartCoroutine(MatchInProgressCoroutine());
        }

        // EndMatch runs whether editing finished or was skipped because exit was already
        // requested, so the game server is disconnected on both paths.
        EndMatch();
    }

    /// <summary>
    /// 경기 시작
    /// </summary>
    protected override void StartMatch()
    {
        base.StartMatch();

        m_State = EState.Editing;
    }

    /// <summary>
    /// 경기 중
    /// </summary>
    protected override IEnumerator MatchInProgressCoroutine()
    {
        // MatchInProgressCoroutine clears the exit flag on entry, so an exit requested before this
        // point is dropped; GameProcessCoroutine checks the flag just before starting this loop to
        // skip editing in that case.
        m_bExitMapEditor = false;
        m_State = EState.Editing;

        // esc, back button, or home button
        while (!m_bExitMapEditor)
        {
            // The exit flag is polled once per frame; it is cleared only on entry here and set
            // only through the ExitMapEditor setter.
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// 경기 종료
    /// </summary>
    protected override void EndMatch()
    {
        // base end match
        base.EndMatch();

        // 게임서버 연결 해제
        CMonoSingleton<CNetworkManager>.Instance.Disconnect(EServerSelect.GameServer, false);
    }

    /// <summary>
    /// 추가로 로드할 씬 setup
    /// </summary>
    /// <returns></returns>
    protected override List<string> SetupLoadSceneAdditive()
    {
        List<string> list = new List<string>();

        // map editor ui
        list.Add("Proto_UI_MapEditor");

        return list;
    }

    /// <summary>
    /// 다음으로 로드될 씬 다이렉트로 설정
    /// </summary>
    /// <returns></returns>
    protected override List<string> SetupNextLoadScene()
    {
        // The next scene depends on the debug menu setting at the time this is called.
        return CSystemManager.EnableDebugMenu == true ? new List<string>() { "DebugHome" } : new List<string>() { "home" };
    }

    /// <summary>
    /// awake
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        // 중복 확인
        if (s_CurrentMapEditorInfo != null)
            Debug.LogError("CMapEditorInfo.Current is not null.");

        // 설정
        s_CurrentMapEditorInfo = this;
    }

    /// <summary>
    /// Start
    /// </summary>
    protected override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// 파괴
    /// </summary>
    protected override void OnDestroy()
    {
        // Clearing before base.OnDestroy keeps CurrentEditor from pointing at a destroyed editor.
        s_CurrentMapEditorInfo = null;

        base.OnDestroy();
    }
}
