/*
 * Lets the player pick one of sixteen characters. Start registers a listener on each select
 * button, and each listener records its character in m_nextScene, overwriting any earlier pick.
 * MatchInProgressCoroutine waits until that field leaves None. SetupNextLoadScene then maps the
 * choice to a one-item list holding a scene name, or to null while nothing is chosen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class CGameInfo_SelectOfCharacterView : AGameInfoOutGame
{
    #region 定数, class, enum

    /// <summary>
    /// None means no character has been picked; every other value matches one select button and one
    /// listener.
    /// </summary>
    private enum ENextScene
    {
        None,
        Tohka,
        Daichi,
        Yuzuki,
        Jin,
        Shizuku,
        Rumon,
        Rei,
        Saki,
        Toshiaki,
        Lucy,
        Alexei,
        Li,
        Talio,
        Issa,
        Meiring,
        Seri,
    }
    #endregion

    /// <summary>
    /// Next
    /// </summary>
    [SerializeField]
    private Button m_NextGroup = null;

    /// <summary>
    /// Back
    /// </summary>
    [SerializeField]
    private Button m_BackGroup = null;

    /// <summary>
    /// Home button
    /// </summary>
    [SerializeField]
    private Button m_BackButton = null;

    /// <summary>
    /// One select button per character; setupCallBack expects each of these sixteen to be assigned.
    /// </summary>
    [SerializeField]
    private Button m_Tohka_SelectButton = null;

    [SerializeField]
    private Button m_Daichi_SelectButton = null;
    
    [SerializeField]
    private Button m_Yuzuki_SelectButton = null;

    [SerializeField]
    private Button m_Jin_SelectButton = null;

    [SerializeField]
    private Button m_Shizuku_SelectButton = null;

    [SerializeField]
    private Button m_Rumon_SelectButton = null;

    [SerializeField]
    private Button m_Rei_SelectButton = null;

    [SerializeField]
    private Button m_Saki_SelectButton = null;

    [SerializeField]
    private Button m_Toshiaki_SelectButton = null;

    [SerializeField]
    private Button m_Lucy_SelectButton = null;

    [SerializeField]
    private Button m_Alexei_SelectButton = null;

    [SerializeField]
    private Button m_Li_SelectButton = null;

    [SerializeField]
    private Button m_Talio_SelectButton = null;

    [SerializeField]
    private Button m_Issa_SelectButton = null;

    [SerializeField]
    private Button m_Meiring_SelectButton = null;

    [SerializeField]
    private Button m_Seri_selectButton = null;

    /// <summary>
    /// Starts at None, so the coroutine keeps waiting until a character button is pressed.
    /// </summary>
    private ENextScene m_nextScene = ENextScene.None;



    protected override void Start()
    {
        base.Start();

        // Listeners are added only after the base Start has run.
        setupCallBack();
	}

    protected override void Update()
    {
        base.Update();
    }

	private void setupCallBack()
	{
        // All sixteen listeners are added inside one try block. An unassigned button throws at its
        // own line, so that button and every button after it in this order stay unwired, and only
        // a single error is logged.
        try
        {
            m_Tohka_SelectButton.onClick.AddListener(TohkaListener);
            m_Daichi_SelectButton.onClick.AddListener(DaichiListener);
            m_Yuzuki_SelectButton.onClick.AddListener(YuzukiListener);
            m_Jin_SelectButton.onClick.AddListener(JinListener);
            m_Shizuku_SelectButton.onClick.AddListener(ShizukuListener);
            m_Rumon_SelectButton.onClick.AddListener(RumonListener);
            m_Rei_SelectButton.onClick.AddListener(ReiListener);
            m_Saki_SelectButton.onClick.AddListener(SakiListener);
            m_Toshiaki_SelectButton.onClick.AddListener(ToshiakiListener);
            m_Lucy_SelectButton.onClick.AddListener(LucyListener);
            m_Alexei_SelectButton.onClick.AddListener(AlexeiListener);
            m_Li_SelectButton.onClick.AddListener(LiListener);
            m_Talio_SelectButton.onClick.AddListener(TalioListener);
            m_Issa_SelectButton.onClick.AddListener(IssaListener);
            m_Meiring_SelectButton.onClick.AddListener(Meiringlistener);
            m_Seri_selectButton.onClick.AddListener(SeriListener);
        }
        catch (NullReferenceException)
        {
            Debug.LogError("キャラクター選択画面で設定されてない項目があります");
        }
    }

    /// <summary>
    /// Each listener only stores its character, replacing any earlier choice; no scene is loaded
    /// from here.
    /// </summary>
    private void TohkaListener()
    {
        m_nextScene = ENextScene.Tohka;
        
    }
    private void DaichiListener()
    {
        m_nextScene = ENextScene.Daichi;
    }
    private void YuzukiListener()
    {
        m_nextScene = ENextScene.Yuzuki;
    }
    private void JinListener()
    {
        m_nextScene = ENextScene.Jin;
    }
    /// <summary>
    /// The remaining listeners follow the same single-assignment pattern, one per enum value.
    /// </summary>
    private void ShizukuListener() { m_nextScene = ENextScene.Shizuku; }
    private void RumonListener() { m_nextScene = ENextScene.Rumon; }
    private void ReiListener() { m_nextScene = ENextScene.Rei; }
    private void SakiListener() { m_nextScene = ENextScene.Saki; }
    private void ToshiakiListener() { m_nextScene = ENextScene.Toshiaki; }
    private void LucyListener() { m_nextScene = ENextScene.Lucy; }
    private void AlexeiListener() { m_nextScene = ENextScene.Alexei; }
    private void LiListener() { m_nextScene = ENextScene.Li; }
    private void TalioListener() { m_nextScene = ENextScene.Talio; }
    private void IssaListener() { m_nextScene = ENextScene.Issa; }
    private void Meiringlistener() { m_nextScene = ENextScene.Meiring; }
    private void SeriListener() { m_nextScene = ENextScene.Seri; }

    // Runs until a character button records the next scene.
    protected override System.Collections.IEnumerator MatchInProgressCoroutine()
    {
        while (m_nextScene == ENextScene.None)
        {
            yield return null;
        }
    }

    protected override List<string> SetupNextLoadScene()
    {
        // Every character case returns the same scene name, so the choice picks which case matches
        // but not which scene loads. None and any unlisted value fall to the default and return
        // null.
        switch (m_nextScene)
        {
            case ENextScene.Tohka:
                return new List<string>() { "hogehoge" };
            case ENextScene.Daichi:
                return new List<string>() { "hogehoge" };
            case ENextScene.Yuzuki:
                return new List<string>() { "hogehoge" };
            case ENextScene.Jin:
                return new List<string>() { "hogehoge" };
            case ENextScene.Shizuku:
                return new List<string>() { "hogehoge" };
            case ENextScene.Rumon:
                return new List<string>() { "hogehoge" };
            case ENextScene.Rei:
                return new List<string>() { "hogehoge" };
            case ENextScene.Saki:
                return new List<string>() { "hogehoge" };
            case ENextScene.Toshiaki:
                return new List<string>() { "hogehoge" };
            case ENextScene.Lucy:
                return new List<string>() { "hogehoge" };
            case ENextScene.Alexei:
                return new List<string>() { "hogehoge" };
            case ENextScene.Li:
                return new List<string>() { "hogehoge" };
            case ENextScene.Talio:
                return new List<string>() { "hogehoge" };
            case ENextScene.Issa:
                return new List<string>() { "hogehoge" };
            case ENextScene.Meiring:
                return new List<string>() { "hogehoge" };
            case ENextScene.Seri:
                return new List<string>() { "hogehoge" };
            default:
                return null;
        }
    }
}
