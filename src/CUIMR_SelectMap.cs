/*
 * Map selection screen. PopulateMultiplay builds the list once, from the default map ids plus the
 * base maps the user owns, with one preview item per found definition, and starts at the saved
 * PlayMapId. Page changes reach SetPage from the paginated control's OnChange, from the scroll
 * index checked in Update, and from the initial setup. SetPage updates the texts, saves PlayMapId,
 * and sends the id to all targets through replication info when it exists. SetStoryMap instead
 * shows the story's player and enemy maps in two fixed images and sets the page count to zero.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CUIMR_SelectMap : MonoBehaviour {
    [System.Serializable]
    public class Buttons
    {
        public Button m_Vote;
    }

    [SerializeField]
    Buttons m_Buttons;
    public CustomForcusScrollRect scrollRect;
    public GameObject ListItemPrefab;
    public PaginatedSelect paginatedSelect;
    public LayoutGroup Content;

    List<CBaseMapDef> defs;

    public Text m_NameText;
    public Image m_MapImage;
    public Text m_DescText;
    public Text  selectedMapLabel;
    public Image StoryMap0;
    public Image StoryMap1;
    public int CurrentSelectMapId { get; private set; }

    void Awake()
    {
        // The prefab is a template; only the clones made in PopulateMultiplay are switched on.
        ListItemPrefab.gameObject.SetActive( false );
        // The page-change handler is hooked in Awake, so it is in place before Start or
        // PopulateMultiplay run.
        this.paginatedSelect.OnChange = this.OnPaginatedChange;
    }
    // Use this for initialization
    void Start () {
        Initialize();
    }

    public void SetStoryMap(CStoryDef def) {
        if (StoryMap0 == null || StoryMap1 == null) {
            return;
        }

        // Story mode shows two fixed images, so the paginated control gets no pages.
        paginatedSelect.SetCount(0);

        StoryMap0.gameObject.SetActive(true);
        StoryMap1.gameObject.SetActive(true);

        CResourceManager resMgr = CMonoSingleton<CResourceManager>.Instance;

        int mapId0 = def.InGameSettings.PlayerMapID;
        IBaseMapDef mapDef0 = CMonoSingleton<CResourceManager>.Instance.DB.GetBaseMapDef(mapId0);
        if( mapDef0 != null) {
            resMgr.SetSpriteAsync(mapDef0.PreviewTextureResPath, StoryMap0);
        }

        int mapId1 = def.InGameSettings.EnemyMapID;
        IBaseMapDef mapDef1 = CMonoSingleton<CResourceManager>.Instance.DB.GetBaseMapDef(mapId1);
        if (mapDef1 != null) {
            resMgr.SetSpriteAsync(mapDef1.PreviewTextureResPath, StoryMap1);
        }

        this.selectedMapLabel.gameObject.SetActive(false);
    }

    public void PopulateMultiplay()
    {
        // A non-null list means the items were already built, so a second call creates no
        // duplicates.
        if (this.defs != null)
            return;

        this.defs = new List<CBaseMapDef>();

        // A copy is made so that adding owned maps leaves the shared default list unchanged.
        List<int> ids = new List<int>(CResourceManager.DefaultBaseMapIdList);

        CSaveDataManager.Instance.UserData.ForEachBaseMapData(map =>
        {
            // Example: defaults [1,2], with owned map 2 (count 3), 4 (count 1) and 5 (count 0),
            // give ids [1,2,4].
            if (map.Count > 0 && !ids.Contains(map.BaseMapId))
            {
                ids.Add(map.BaseMapId);
            }
            return true;
        });

        int c = 0;
        // c advances only for definitions actually added, so selectedIndex matches positions in
        // defs; if PlayMapId is not found it stays 0.
        int selectedIndex = 0;
        foreach( int mapId in ids )
        {
            CBaseMapDef def = CMonoSingleton<CResourceManager>.Instance.DB.GetBaseMapDef( mapId ) as CBaseMapDef;
            if ( def == null )
            {
                continue;
            }
            if ( def.Id == CSaveDataManager.Instance.UserData.PlayMapId )
            {
                selectedIndex = c;
            }

            Debug.Log( "instantiate" );

            GameObject obj = Object.Instantiate<GameObject>(this.ListItemPrefab);
            obj.transform.SetParent(this.Content.transform);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;

            CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(def.PreviewTextureResPath, obj.GetComponentInChildren<Image>());
            obj.SetActive( true );

            defs.Add( def );
            ++c;
        }

        // Setting currentPage here means Update sees no change while the scroll index equals the
        // starting index, so no tab sound or second SetPage occurs.
        this.currentPage = selectedIndex;

        this.paginatedSelect.ValidAction(obj => obj.SetCount(defs.Count));

        this.paginatedSelect.SetPage(selectedIndex);

        this.scrollRect.SetTargetIndex(selectedIndex, true);
        this.SetPage(selectedIndex);
    }

    private void OnPaginatedChange( int pageNo)
    {
        this.SetPage(pageNo);
        this.scrollRect.SetTargetIndex(pageNo);
    }

    private void SetPage(int pageNo)
    {
        // Pages at or past the end of defs are ignored.
        if ( this.defs.Count <= pageNo )
            return;

        CBaseMapDef def = this.defs[pageNo];

        m_NameText.text = def.Name;
        m_DescText.text = def.Description;

        this.CurrentSelectMapId = def.Id;
        CSaveDataManager.Instance.UserData.PlayMapId = def.Id;
        CUserReplicationInfo urd = CNetworkManager.Instance.GetMyUserReplicationInfo();
        if (urd != null)
        {
            urd.SetBaseMapId(ENetTargets.All, def.Id);
        }
    }

    private int currentPage;
	void Update () {
        // A page the user reaches by scrolling plays the tab sound, updates the details and moves
        // the paginated control to match.
        int page = this.scrollRect.CurrentIndex;
        if(page != currentPage)
        {
            CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
            currentPage = page;
            this.SetPage(page);
            this.paginatedSelect.SetPage(page);
        }
    }

    void Initialize()
    {
        m_Buttons.ValidAction(btns =>
        {
            btns.m_Vote.ValidAction(btn =>
            {
                // Old listeners are cleared first; a vote click plays the tab sound and disables
                // the button so it acts once.
                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(() =>
                {
                    CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
                    btn.interactable = false;
                });
            });
        });
    }

    string MapEffectType2String(EMapEffectType mapEffectType)
    {
        // Maps an effect type to its display text from the common parameters; types not listed
        // return an empty string.
        ICommonParametersDef def = CMonoSingleton<CResourceManager>.Instance.DB.GetCommonParametersDef();
        switch (mapEffectType)
        {
        case EMapEffectType.None:
            return def.TextMapEffectNone;
        case EMapEffectType.PlayerHpUp:
            return def.TextMapEffectPlayerHpUp;
        case EMapEffectType.PlayerAttackUp:
            return def.TextMapEffectPlayerAttackUp;
        case EMapEffectType.PlayerClassUp:
            return def.TextMapEffectPlayerClassUp;
        case EMapEffectType.FieldObjHpUp:
            return def.TextMapEffectFieldObjHpUp;
        case EMapEffectType.FieldObjAttackUp:
            return def.TextMapEffectFieldObjAttackUp;
        case EMapEffectType.PlayerSpeedUp:
            return def.TextMapEffectPlayerSpeedUp;
        default:
            return "";
        }
    }
}
