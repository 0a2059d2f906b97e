/*
 * Keeps a placement map of field objects on a grid and converts it to and from a line-based text
 * format. Rows of the form Type/ID:X,Z;Rotation#Team come from base-map definitions and user map
 * data through the static Read and Convert helpers and are stored in m_MapData. ParseMapData turns
 * them into SFieldObjectInfo entries, and CreateMapCoroutine spawns one object per parsed row.
 * Each placed object is registered in m_FieldObjectInfos and stamped onto m_FieldGrid through the
 * scratch grid m_WorkGrid. initialMapData, or ReadMapData which calls it, must run before grid
 * work, since many instance methods return early while m_FieldGrid is null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;

/// 유져 생성 맵 정보
public class CUserMapInfo : CMonoBehaviour
{  
#region Structs
    /// <summary>
    /// One placement row as plain serializable data: definition id, anchor cell, team and rotation.
    /// Only TeamId decides validity, so ParseMapData drops a row with team -1 whatever its other
    /// fields hold.
    /// </summary>
    [Serializable]
    public struct SMapSaveDataElement
    {
        public int FieldObjectID;
        public int GridX;
        public int GridZ;
        public int TeamId;
        public EFieldRotation Rotate;

        public SMapSaveDataElement(
            int i_FieldObjectID,
            SIVectorXZ i_GirdXZ,
            int i_TeamId,
            EFieldRotation i_Rotation
        )
        {
            FieldObjectID = i_FieldObjectID;
            GridX = i_GirdXZ.x;
            GridZ = i_GirdXZ.z;
            TeamId = i_TeamId;
            Rotate = i_Rotation;
        }

        /// <summary>
        /// Builds the anchor cell from the two stored ints on each read, so changing the returned
        /// value does not write back to GridX or GridZ.
        /// </summary>
        public SIVectorXZ GridXZ
        {
            get
            {
                return new SIVectorXZ(GridX, GridZ);
            }   // get
        }   // GridXZ

        public bool IsValid()
        {
            if (TeamId == -1)
            {
                return false;
            }   // if

            return true;
        }   // IsValid

        /// <summary>
        /// Sentinel whose TeamId of -1 makes IsValid return false.
        /// </summary>
        public static SMapSaveDataElement Invalid = new SMapSaveDataElement(
            -1,
            SIVectorXZ.Invalid,
            -1,
            EFieldRotation.None
        );
    }   // SMapSaveDataElement

    /// <summary>
    /// Pairs a placement row with the spawned object that realises it. FieldObject is null for
    /// entries produced by parsing alone, and the list scans in this class remove entries whose
    /// object is null.
    /// </summary>
    [Serializable]
    public struct SFieldObjectInfo
    {
        public SMapSaveDataElement SaveData;
        public CFieldObject FieldObject;

        public SFieldObjectInfo(int i_FieldObjID, SIVectorXZ i_GirdXZ, int i_TeamId, EFieldRotation i_Rotation, CFieldObject i_FieldObj)
        {
            SaveData = new SMapSaveDataElement(i_FieldObjID, i_GirdXZ, i_TeamId, i_Rotation);
            FieldObject = i_FieldObj;
        }   // SFieldObjectInfo

        public SFieldObjectInfo(SMapSaveDataElement i_SaveData, CFieldObject i_FieldObj, IUserFieldObjectData i_UserFieldObjData)
        {
            SaveData = i_SaveData;
            FieldObject = i_FieldObj;
        }   // SFieldObjectInfo

        public bool HasValidSaveData()
        {
            return SaveData.IsValid();
        }   // HasValidSaveData

        public bool HasValidFieldObject()
        {
            return FieldObject.IsValid();
        }   // HasValidFieldObject

        /// <summary>
        /// Built on every read, so each caller gets its own copy with an invalid save row and no
        /// object.
        /// </summary>
        public static SFieldObjectInfo Invalid
        {
            get
            {
                return new SFieldObjectInfo(
                    SMapSaveDataElement.Invalid,
                    null,
                    null
                );
            }   // get
        }   // Invalid
    }   // SFieldObjectInfo

    /// <summary>
    /// Number of placements of one resource id in a base map, as counted by
    /// GetBasemapPlaceDataList.
    /// </summary>
    public struct SBasemapPlaceData
    {
        public int id;
        public int count;
    }   // SBaseMapPlaceData
#endregion

    /// <summary>
    /// Separators of one text row, in the order ParseMapData consumes them:
    /// Type/ID:X,Z;Rotation#Team, then LINE_TERMINATOR. For example, F/101:3,4;None#0 describes
    /// resource 101 at cell (3,4), unrotated, on team 0.
    /// </summary>
    public const char DELIMITER_TYPE = '/';
    public const char DELIMITER_ID = ':';
    public const char DELIMITER_POS = ',';
    public const char DELIMITER_ROT = ';';
    public const char DELIMITER_TEAM = '#';
    public const char LINE_TERMINATOR = '\n';

    /// <summary>
    /// B marks an ID that is a user belonging record, which is resolved to a resource id through
    /// save data. F marks an ID that is already the resource id.
    /// </summary>
    public const string TYPE_BELONGING = "B";
    public const string TYPE_FIELDOBJ = "F";

    /// <summary>
    /// Objects spawned by CreateFieldObjectOnMap; the Contains check keeps each object from being
    /// added more than once.
    /// </summary>
    public List<CFieldObject> FieldObjects = new List<CFieldObject>();

[SerializeField][HideInInspector]
    CFieldGrid m_FieldGrid;
    public CFieldGrid FieldGrid
    {
        get
        {
            return m_FieldGrid;
        }   // get
    }   // FieldGrid

    /// <summary>
    /// Scratch grid that is shaped and filled before each stamp and then copied onto m_FieldGrid.
    /// Its holder object is created in initialMapData when no work grid exists yet.
    /// </summary>
    GameObject m_WorkGameObj;
[SerializeField][HideInInspector]
    CFieldGrid m_WorkGrid;

[SerializeField][HideInInspector]
    string m_MapData;

    /// <summary>
    /// Live placements. FieldObjInfos and FieldObjectInfos both expose this same list, so edits
    /// made through either one are seen by the grid code.
    /// </summary>
    [SerializeField]
    public List<SFieldObjectInfo> m_FieldObjectInfos = new List<SFieldObjectInfo>();

    public List<SFieldObjectInfo> FieldObjInfos
    {
        get
        {
            return m_FieldObjectInfos;
        }   // get
    }   // FieldObjInfos

    public List<SFieldObjectInfo> FieldObjectInfos
    {
        get
        {
            return m_FieldObjectInfos;
        }   // get
    }   // FieldObjectInfos

    public string MapData
    {
        get
        {
            return m_MapData;
        }   // get
        set
        {
            m_MapData = value;
        }   // set
    }   // MapData
    
    // basemap data
    [SerializeField][HideInInspector]
    SIVectorXZ m_MapSize;
    public SIVectorXZ mapSize {
    	get { return m_MapSize; }
    	set { m_MapSize = value; }
    }

    [SerializeField][HideInInspector]
    EnvironmentObjectInfo m_environmentObject;
	public EnvironmentObjectInfo EnvironmentObject {
		get { return m_environmentObject; }
		set { m_environmentObject = value; }
	}

    /// <summary>
    /// Objects stamped before user objects in SetGridAttrAll. ClearMapData keeps them;
    /// ClearFixedFieldObjects destroys them.
    /// </summary>
    [SerializeField][HideInInspector]
    private List<CFieldObject> m_FixedFieldObjects = new List<CFieldObject>();

    [SerializeField]
    public List<SIVectorXZ> ExtraSpawnPoint = new List<SIVectorXZ>();

    public List<SubAreaInfo> subAreaInfoList;
    public bool HasHeadQuarter;

    int m_TeamNo;
    public int TeamNo
    {
        get
        {
            return m_TeamNo;
        }   // get

        // Only 0 and 1 are accepted. Any other value is ignored and the previous number is kept,
        // so setting 2 leaves TeamNo unchanged.
        set
        {
            if (value < 0 || value >= 2)
            {
                return;
            }   // if

            m_TeamNo = value;
        }   // set
    }   // TeamNo

    /// <summary>
    /// Left empty, so base initialisation happens only when initialMapData calls base.Awake.
    /// </summary>
    protected override void Awake()
    {
    }   // Awake

    /// <summary>
    /// Adds a fresh CFieldGrid sized from mapSize, marks every cell Enable at height 0, and offsets
    /// the grid so it is centred on the object. Each call adds another grid component; ReadMapData
    /// calls it only while m_FieldGrid is null.
    /// </summary>
    public void initialMapData() {
        base.Awake();

        m_FieldGrid = gameObject.AddComponent<CFieldGrid>();
        m_FieldGrid.SetGridCount(mapSize.x, mapSize.z, true);

        SFieldGridElement fieldGridElem = new SFieldGridElement()
        {
            eElemAttr = SFieldGridElement.EElementAttr.Enable,
            height = 0.0f
        };
        m_FieldGrid.FillAllGridElements(ref fieldGridElem);
        // The offset on each axis is minus half the grid extent minus half a cell. With 1-unit
        // cells and 10 columns, the x offset is -(10*0.5 + 0.5) = -5.5.
        m_FieldGrid.FieldOffset = -new Vector3(
            m_FieldGrid.GridSize.x * m_FieldGrid.GridXCount * 0.5f + m_FieldGrid.GridSize.x * 0.5f,
            0.0f,
            m_FieldGrid.GridSize.z * m_FieldGrid.GridZCount * 0.5f + m_FieldGrid.GridSize.z * 0.5f
        );

        // The work grid is created once and then reused for every stamp.
        if (m_WorkGrid == null)
        {
            m_WorkGameObj = new GameObject("UserMapInfoWork");
            m_WorkGameObj.CheckNull();
            m_WorkGrid = m_WorkGameObj.AddComponent<CFieldGrid>();
            m_WorkGrid.CheckNull();
        }   // if
    }   // initialMapData

    /// <summary>
    /// Releases the work holder object and both grids when this component is destroyed.
    /// </summary>
    void OnDestroy()
    {
        SafeDestroyResource(ref m_WorkGameObj);
        SafeDestroy(ref m_WorkGrid);
        SafeDestroy(ref m_FieldGrid);
    }   // OnDestroy

    /// <summary>
    /// Turns a world position into a cell, finds the placement whose footprint covers that cell,
    /// and deletes it. Nothing happens when there is no grid, the position is off the grid, or no
    /// registered object covers the cell.
    /// </summary>
    public void DeleteFieldObjectOnPos( Vector3 i_Pos )
    {
        SIVectorXZ gridXZ = new SIVectorXZ();
        CFieldObject fieldObj = null;
        if (m_FieldGrid == null || !m_FieldGrid.PositionToGridLocation(i_Pos, CFieldGrid.ECoordSpace.World, out gridXZ) ||
            !GetFieldObject(gridXZ, out fieldObj))
        {
            return;
        }   // if

        DeleteFieldObject(fieldObj);
    }   // DeleteFieldObjectOnPos

    /// <summary>
    /// Removes the placement's bookkeeping and grid marks before destroying the object's
    /// GameObject, so the reference match in EraseFieldObjectInfo still finds the entry.
    /// </summary>
    public void DeleteFieldObject( CFieldObject i_FieldObj )
    {
        i_FieldObj.CheckValidAction(
            (obj) =>
            {
                EraseFieldObjectInfo(obj);
                DestroyResource(obj.gameObject);
            }
        );
    }   // DeleteFieldObject

    /// <summary>
    /// Clears a placement from the grid and from the info list. An object whose cell is invalid is
    /// logged and left as it is.
    /// </summary>
    public void EraseFieldObjectInfo( CFieldObject i_FieldObj )
    {
        SIVectorXZ pos = i_FieldObj.GridXZ;
        if (pos.IsInvalid)
        {
            Debug.Log("Field Obj position is Invalid.");
            return;
        }   // if

        // First resets this object's non-placeable area to Enable. That can also erase marks left
        // by neighbouring objects whose areas overlap; the full rebuild at the end restores them.
        SetGridAttr(i_FieldObj, true, SFieldGridElement.EElementAttr.Enable, false);
        
        // Matches by object reference. If the object was never registered, nothing is removed, but
        // the grid is still rebuilt.
        int fieldObjInfoIdx = m_FieldObjectInfos.FindIndex((mapInfo) =>
            {
                return mapInfo.FieldObject == i_FieldObj;
            }
        );

        if (fieldObjInfoIdx != -1)
        {
            m_FieldObjectInfos.RemoveAt(fieldObjInfoIdx);
        }   // if

        SetGridAttrAll();
    }   // EraseFieldObjectInfo

    /// <summary>
    /// Coroutine that spawns one object at the centre of the cell under i_SetPos and registers it.
    /// It ends without spawning when the definition id is unknown, the position is off the grid, or
    /// no game info exists. Callers yield on it to wait until the spawn has finished.
    /// </summary>
    public virtual IEnumerator CreateFieldObjectOnMap(Vector3 i_SetPos, int i_FieldObjID, int i_TeamId, EFieldRotation i_Rotation)
    {
        IFieldObjectDef objDef = CResourceManager.Instance.DB.GetFieldObjectDef(i_FieldObjID);
        if (objDef == null)
        {
            yield break;
        }   // if

        SIVectorXZ gridXZ = new SIVectorXZ();
        if (m_FieldGrid == null || !m_FieldGrid.PositionToGridLocation(i_SetPos, CFieldGrid.ECoordSpace.World, out gridXZ))
        {
            yield break;
        }   // if

        Vector3 objPos = new Vector3();
        m_FieldGrid.GetGridLocationCenter(gridXZ, CFieldGrid.ECoordSpace.World, out objPos);
        
        AGameInfo gameInfo = AGameInfo.Current;
        if (gameInfo == null)
        {
            yield break;
        }   // if

        bool isFinishInstantiate = false;
        // Spawns the object at the cell centre with identity rotation; SetFieldObjectInfo then
        // applies the grid cell, rotation and team.
        CFieldObject.InstantiateFieldObjectAsync(
            AGameInfo.Current.IsOnlineGame,
            i_FieldObjID,
            0,
            objPos,
            Quaternion.identity,
            (newFieldObj) =>
            {
                // The flag is set on failure too, so the wait loop below ends once the callback
                // fires, whether or not an object came back.
                if (newFieldObj == null)
                {
                    isFinishInstantiate = true;
                    return;
                }   // if

                if (!FieldObjects.Contains(newFieldObj))
                {
                    FieldObjects.Add(newFieldObj);
                }   // if
                // Placement checks are skipped, so rows loaded from map data are placed even where
                // they overlap other objects.
                SetFieldObjectInfo(newFieldObj, gridXZ, i_TeamId, i_Rotation, i_FieldObjID, false);

                isFinishInstantiate = true;
            }
        );

        // Polls once per frame until the asynchronous instantiation reports back.
        while (isFinishInstantiate == false)
        {
            yield return null;
        }   // while
    }   // CreateFieldObjectOnMap

	/// <summary>
	/// Stamps every fixed object; a null list is treated as empty.
	/// </summary>
	private void SetGridAttr_FixedObjects(){
        if (m_FixedFieldObjects == null)
        {
            return;
        }   // if

        foreach (CFieldObject obj in m_FixedFieldObjects)
        {
            SetGirdAttrWithNonPlaceableArea(obj);
        }   // foreach
	}

    private void SetGridAttr_UserObjects()
    {
        if (m_FieldObjectInfos == null)
        {
            return;
        }   // if

        // Walks backwards so RemoveAt does not shift entries still to be visited. Entries whose
        // object is null are dropped along the way.
        for (int i = m_FieldObjectInfos.Count - 1; i >= 0; --i)
        {
            SFieldObjectInfo info = m_FieldObjectInfos[i];
            if (info.FieldObject == null)
            {
                Debug.Log("Field Obj is Null, removed Field Info");
                m_FieldObjectInfos.RemoveAt(i);
                continue;
            }   // if

            SetGirdAttrWithNonPlaceableArea(info.FieldObject);
        }   // for : i
    }   // SetGridAttr_UserObjects

    /// <summary>
    /// Resets every cell to empty, then stamps fixed objects first and user objects after.
    /// </summary>
    private void SetGridAttrAll()
    {
        SFieldGridElement gridElem = SFieldGridElement.ValidEmptyElement;
        FieldGrid.FillAllGridElements(ref gridElem);

        SetGridAttr_FixedObjects();
        SetGridAttr_UserObjects();
    }   // SetGridAttrAll

    /// <summary>
    /// Moves the object onto the grid and records it. It returns false with nothing changed for a
    /// null object or, when i_bCheckCanPlace is set, a failed fit test. The fit test uses the
    /// object's rotation as it stands before i_Rotation is applied. No duplicate check is made, so
    /// registering the same object twice yields two entries.
    /// </summary>
    public bool SetFieldObjectInfo(CFieldObject i_FieldObj, SIVectorXZ i_GridXZ, int i_TeamId, EFieldRotation i_Rotation, int i_ResourceID, bool i_bCheckCanPlace = true)
    {
		
        if (i_FieldObj == null || (i_bCheckCanPlace && !CanPlaceFieldObject(i_FieldObj, i_GridXZ)))
        {
            return false;
        }   // if

        // The height index is always 0 for map placements.
        i_FieldObj.GridXYZ = new SIVectorXYZ(i_GridXZ.x, 0, i_GridXZ.z);
        i_FieldObj.SetRotation(i_Rotation);
        i_FieldObj.SetTeamId(ENetTargets.AllBuffered, i_TeamId);

        // Grid position and rotation must be set before stamping, because the stamp reads both
        // from the object.
        SetGirdAttrWithNonPlaceableArea(i_FieldObj);

        SFieldObjectInfo info = new SFieldObjectInfo(i_ResourceID, i_GridXZ, i_TeamId, i_Rotation, i_FieldObj);
        m_FieldObjectInfos.Add(info);
        return true;
    }   // SetFieldObjectInfo

    /// <summary>
    /// Stamps in two passes. The first marks the object's non-placeable area, with its own size and
    /// offset, as NonPlaceable with a height check. The second ORs Object onto each cell of the
    /// object's own footprint, keeping the shape of its grid.
    /// </summary>
    private void SetGirdAttrWithNonPlaceableArea(CFieldObject i_FieldObj)
    {
        SetGridAttr(i_FieldObj, true, SFieldGridElement.EElementAttr.NonPlaceable, true);
        AddGridAttr(i_FieldObj, SFieldGridElement.EElementAttr.Object, true);
    }   // SetGirdAttrWithNonPlaceableArea

    /// <summary>
    /// Fills the work grid with i_eAttr, over either the non-placeable area or the object's own
    /// area. It then overwrites m_FieldGrid with it at the object's cell, turned by the object's
    /// rotation and shifted by the area offset only when the non-placeable area is used.
    /// </summary>
    private void SetGridAttr(CFieldObject i_FieldObj, bool i_bUseNonPlaceableArea, SFieldGridElement.EElementAttr i_eAttr, bool i_bHeightCheck)
    {
        if (m_FieldGrid == null)
        {
            return;
        }   // if

        SetWorkGridAttr(i_FieldObj, i_bUseNonPlaceableArea, i_eAttr);
        SIVectorXZ gridXZ = i_FieldObj.GridXZ;
        if (i_bUseNonPlaceableArea) { gridXZ += i_FieldObj.GetNonPlaceableAreaOffset(); }

        SIVectorXYZ gridXYZ = new SIVectorXYZ(gridXZ, 0);
        m_FieldGrid.OverwriteField(m_WorkGrid,
                                    i_FieldObj.Rotation,
                                    gridXYZ,
                                    i_bEnableOnly: true,
                                    i_bHeightCheck: i_bHeightCheck);
    }   // SetGridAttr

    /// <summary>
    /// Unlike SetGridAttr, keeps each cell of the object's own grid and adds i_eAddAttr to it,
    /// always placed at the object's own cell with no offset.
    /// </summary>
    private void AddGridAttr(CFieldObject i_FieldObj, SFieldGridElement.EElementAttr i_eAddAttr, bool i_bHeightCheck)
    {
        if (m_FieldGrid == null)
        {
            return;
        }   // if

        AddWorkGridAttr(i_FieldObj, i_eAddAttr);

        SIVectorXYZ gridXYZ = new SIVectorXYZ(i_FieldObj.GridXZ, 0);
        m_FieldGrid.OverwriteField(m_WorkGrid,
                                    i_FieldObj.Rotation,
                                    gridXYZ,
                                    i_bEnableOnly: true,
                                    i_bHeightCheck: i_bHeightCheck);
    }   // AddGridAttr

    /// <summary>
    /// Resizes the work grid to the chosen area and fills every cell with the valid empty element
    /// plus i_eAttr. The attribute is ORed in, so flags already in the empty element remain.
    /// </summary>
    private void SetWorkGridAttr(CFieldObject i_FieldObj, bool i_bUseNonPlaceableArea, SFieldGridElement.EElementAttr i_eAttr)
    {
        SIVectorXZ nonPlaceSize;
        if (i_bUseNonPlaceableArea)
        {
            nonPlaceSize = i_FieldObj.GetNonPlaceableAreaSize();
        }   // if
        else
        {
            nonPlaceSize = i_FieldObj.FieldGrid.AreaSize;
        }   // else

        m_WorkGrid.SetGridCount(nonPlaceSize.x, nonPlaceSize.z, true);

        SFieldGridElement newElement = SFieldGridElement.ValidEmptyElement;
        newElement.eElemAttr |= i_eAttr;
        m_WorkGrid.FillAllGridElements(ref newElement);
    }   // SetWorkGridAttr

    private void AddWorkGridAttr(CFieldObject i_FieldObj, SFieldGridElement.EElementAttr i_eAddAttr)
    {
        // Copying first gives the work grid the object's size and per-cell data before the flag is
        // added.
        m_WorkGrid.CopyFrom(i_FieldObj.FieldGrid);

        SFieldGridElement[] elems = m_WorkGrid.FieldElems;
        for (int i = 0, n = elems.Length; i < n; ++i)
        {
            // A ref local changes the array element in place; a plain local would change only a
            // copy of the struct.
            ref SFieldGridElement elem = ref elems[i];
            elem.eElemAttr |= i_eAddAttr;
        }   // for : i
    }   // AddWorkGridAttr

    /// <summary>
    /// True only for LowCover and HighCover; null and every other type give false.
    /// </summary>
    public static bool IsCoverFieldObject(CFieldObject i_FieldObj)
    {
        if (i_FieldObj == null)
        {
            return false;
        }   // if

        switch (i_FieldObj.ObjectType)
        {
            case EFieldObjectType.LowCover:
            case EFieldObjectType.HighCover:
                return true;
        }   // switch

        return false;
    }   // IsCoverFieldObject

    public static bool CanPlaceTrapFieldObject(CFieldObject i_FieldObj)
    {
        return true;
    }   // CanPlaceTrapFieldObject

    /// <summary>
    /// Rejects null, Unknown, Battery and SpawnPoint; every other type counts as placeable by
    /// users.
    /// </summary>
    public static bool IsUserPlacableFieldObject(CFieldObject i_FieldObj)
    {
        if (i_FieldObj == null)
        {
            return false;
        }   // if

        switch (i_FieldObj.ObjectType)
        {
            case EFieldObjectType.Unknown:
            case EFieldObjectType.Battery:
            case EFieldObjectType.SpawnPoint:
                return false;
        }   // switch

        return true;
    }   // IsUserPlacableFieldObject

    /// <summary>
    /// Checks whether the object, with its current rotation, fits when its anchor sits at
    /// i_PlacePos. Every footprint cell must lie on the grid and be free. Cover objects get an
    /// extra check against objects near them.
    /// </summary>
    public bool CanPlaceFieldObject(CFieldObject i_FieldObj, SIVectorXZ i_PlacePos)
    {
        if (i_FieldObj == null || m_FieldGrid == null)
        {
            return false;
        }   // if

        var fieldGrid = i_FieldObj.GetComponent<CFieldGrid>();
        if (fieldGrid == null)
        {
            return false;
        }   // if

        // Footprint lengths come from the object's own grid; rotations of 90 or 270 swap the two
        // lengths.
        int xLen = fieldGrid.GridXCount;
        int zLen = fieldGrid.GridZCount;

        EFieldRotation rot = i_FieldObj.Rotation;
        // The anchor is shifted to the footprint's lowest corner so the loops can scan upward. A
        // 3x2 object anchored at (5,5) and turned 90 degrees becomes 2 wide and 3 deep, with z
        // moved to 5-2 = 3. So cells x 5..6, z 3..5 are checked, the same cells
        // IsFieldObjectSelected reports for it.
        switch (rot)
        {
            case EFieldRotation.None: break;
            case EFieldRotation.Clockwise90:
                {
                    int tmp = xLen;
                    xLen = zLen;
                    zLen = tmp;

                    i_PlacePos.z -= zLen - 1;
                }   // scope
                break;
            // At 180 the footprint keeps its size but lies below and left of the anchor, so a 3x2
            // object at (5,5) covers x 3..5 and z 4..5.
            case EFieldRotation.Clockwise180:
                {
                    i_PlacePos.x -= xLen - 1;
                    i_PlacePos.z -= zLen - 1;
                }   // scope
                break;
            // At 270 the lengths swap and only x moves back, so a 3x2 object at (5,5) covers x
            // 4..5 and z 5..7.
            case EFieldRotation.Clockwise270:
                {
                    int tmp = xLen;
                    xLen = zLen;
                    zLen = tmp;
                    i_PlacePos.x -= xLen - 1;
                }   // scope
                break;
        }   // switch

        SIVectorXZ gridPos = SIVectorXZ.Invalid;
        SFieldGridElement gridElem;
        // Any cell off the grid on either axis rejects the placement.
        for (int i = 0; i < zLen; ++i)
        {
            int z = i_PlacePos.z + i;

            if (z < 0 || m_FieldGrid.GridZCount <= z)
            {
                return false;
            }   // if

            for (int j = 0; j < xLen; ++j)
            {
                int x = i_PlacePos.x + j;
                if (x < 0 || m_FieldGrid.GridXCount <= x)
                {
                    return false;
                }   // if

                // Traps return on the first cell that passes the bounds check. They are allowed
                // exactly when no Object cell lies in their non-placeable area, and the tests
                // below are never applied to them.
                if ( i_FieldObj.ObjectType == EFieldObjectType.Trap )
                {
                    return !IsObjectInNonPlaceableArea( i_FieldObj, i_PlacePos );
                }   // if

                gridPos.x = x;
                gridPos.z = z;
                if (!m_FieldGrid.GetGridElement(gridPos, out gridElem))
                {
                    return false;
                }   // if

                // During play the cell's Placeable state decides. Outside play mode the grid flags
                // are ignored, and only a cell height of 0 allows placement.
                bool canPlaceGrid = Application.isPlaying ? gridElem.Placeable : gridElem.height == 0.0f;

                if (!canPlaceGrid)
                {
                    return false;
                }   // if
            }   // foreach : j
        }   // foreach : i

        // Cover may overlap traps but no other registered object inside its non-placeable area.
        // Object cells that match no registered info add nothing to objInfos and so do not block
        // it.
        if (IsCoverFieldObject(i_FieldObj))
        {
            var objInfos = new List<CFieldObject>();
            if (IsObjectInNonPlaceableArea(i_FieldObj, i_PlacePos, objInfos))
            {
                foreach (var objInfo in objInfos)
                {
                   if (objInfo.ObjectType != EFieldObjectType.Trap) { return false; }
                }   // foreach
            }   // if
        }   // if

        return true;
    }   // CanPlaceFieldObject

    /// <summary>
    /// Scans the non-placeable area starting at i_PlacePos plus the area offset, and reports
    /// whether any on-grid cell carries the Object flag; off-grid cells are skipped. Unrotated
    /// objects scan toward +x and +z, and every other rotation toward -x and -z. An object without
    /// its own CFieldGrid gives false.
    /// </summary>
    private bool IsObjectInNonPlaceableArea(CFieldObject i_FieldObj, SIVectorXZ i_PlacePos)
    {
		SIVectorXZ placeSize = i_FieldObj.GetNonPlaceableAreaSize();
		SIVectorXZ pos = i_PlacePos + i_FieldObj.GetNonPlaceableAreaOffset();
        
        var fieldGrid = i_FieldObj.GetComponent<CFieldGrid>();
        if (fieldGrid == null)
        {
            return false;
        }   // if

        SIVectorXZ gridPos = SIVectorXZ.Invalid;
        SFieldGridElement gridElem;
        for (int i = 0; i < placeSize.z; ++i)
        {
            int posZ = i_FieldObj.Rotation == EFieldRotation.None ? pos.z + i : pos.z - i;

            for (int j = 0; j < placeSize.x; ++j)
            {
                int posX = i_FieldObj.Rotation == EFieldRotation.None ? pos.x + j : pos.x - j;  

                gridPos.x = posX;
                gridPos.z = posZ;
                if (m_FieldGrid.GetGridElement(gridPos, out gridElem))
                {
                    if (gridElem.Object == true) { return true; }
                }   // if
            }   // for : j
        }   // foreach : i
        return false;
    }   // IsObjectInNonPlaceableArea

    /// <summary>
    /// Same scan, but the direction follows each rotation: None goes +x,+z, Clockwise90 +x,-z,
    /// Clockwise180 -x,-z and Clockwise270 -x,+z. An object covering several scanned cells is added
    /// to o_ObjList once per cell. The result is true whenever an Object cell is found, even if no
    /// info matches it.
    /// </summary>
    private bool IsObjectInNonPlaceableArea(CFieldObject i_FieldObj, SIVectorXZ i_PlacePos, List<CFieldObject> o_ObjList)
    {
        bool isObject = false;

        SIVectorXZ placeSize = i_FieldObj.GetNonPlaceableAreaSize();
        SIVectorXZ pos = i_PlacePos + i_FieldObj.GetNonPlaceableAreaOffset();

        var fieldGrid = i_FieldObj.GetComponent<CFieldGrid>();
        if (fieldGrid == null)
        {
            return false;
        }   // if

        SIVectorXZ gridPos = SIVectorXZ.Invalid;
        SFieldGridElement gridElem;
        for (int i = 0; i < placeSize.z; ++i)
        {
            int posZ = 0;
            switch (i_FieldObj.Rotation)
            {
                case EFieldRotation.None:
                case EFieldRotation.Clockwise270:
                    posZ = pos.z + i;
                    break;
                case EFieldRotation.Clockwise90:
                case EFieldRotation.Clockwise180:
                    posZ = pos.z - i;
                    break;
            }   // switch

            for (int j = 0; j < placeSize.x; ++j)
            {
                int posX = 0;
                switch (i_FieldObj.Rotation)
                {
                    case EFieldRotation.None:
                    case EFieldRotation.Clockwise90:
                        posX = pos.x + j;
                        break;
                    case EFieldRotation.Clockwise180:
                    case EFieldRotation.Clockwise270:
                        posX = pos.x - j;
                        break;
                }   // switch

                gridPos.x = posX;
                gridPos.z = posZ;
                if (m_FieldGrid.GetGridElement(gridPos, out gridElem))
                {
                    if (gridElem.Object == true) {
                        CFieldObject obj; 
                        if( GetFieldObject( gridPos, out obj ) )
                        {
                            o_ObjList.Add( obj );
                        }   // if
                        isObject = true;
                    }   // if
                }   // if
            }   // for : j
        }   // foreach : i

        return isObject;
    }   // IsObjectInNonPlaceableArea

    /// <summary>
    /// Wrapper over GetFieldObjectInfo; o_FieldObj is null when no registered object covers the
    /// cell.
    /// </summary>
    public bool GetFieldObject(SIVectorXZ i_GridPos, out CFieldObject o_FieldObj)
    {
        SFieldObjectInfo info;
        if (GetFieldObjectInfo(i_GridPos, out info))
        {
            o_FieldObj = info.FieldObject;
            return true;
        }   // if

        o_FieldObj = null;
        return false;
    }   // GetFieldObject

    /// <summary>
    /// Tests whether a cell lies inside the object's rotated footprint, using its GridXZ as the
    /// anchor. Unrotated, the footprint extends toward +x and +z; at 180, toward -x and -z. At 90
    /// the lengths swap and it extends +x and -z; at 270 they swap and it extends -x and +z. Any
    /// other rotation value gives false.
    /// </summary>
    public bool IsFieldObjectSelected(SIVectorXZ i_GridPos, CFieldObject i_FieldObj)
    {
        SIVectorXZ objXZ = i_FieldObj.GridXZ;
        int i_GridXCount = i_FieldObj.FieldGrid.GridXCount;
        int i_GridZCount = i_FieldObj.FieldGrid.GridZCount;
        switch( i_FieldObj.Rotation )
        {
            case EFieldRotation.None:
                if( ( objXZ.x <= i_GridPos.x && i_GridPos.x < objXZ.x + i_GridXCount )
                 && ( objXZ.z <= i_GridPos.z && i_GridPos.z < objXZ.z + i_GridZCount ) )
                {
                    return true;
                }   // if
                break;
            case EFieldRotation.Clockwise180:
                if( ( objXZ.x - i_GridXCount < i_GridPos.x && i_GridPos.x <= objXZ.x )
                 && ( objXZ.z - i_GridZCount < i_GridPos.z && i_GridPos.z <= objXZ.z ) )
                {
                    return true;
                }   // if
                break;
            case EFieldRotation.Clockwise90:
                if( ( objXZ.x <= i_GridPos.x && i_GridPos.x < objXZ.x + i_GridZCount )
                 && ( objXZ.z - i_GridXCount < i_GridPos.z && i_GridPos.z <= objXZ.z ) )
                {
                    return true;
                }   // if
                break;
            case EFieldRotation.Clockwise270:
                if( ( objXZ.x - i_GridZCount < i_GridPos.x && i_GridPos.x <= objXZ.x )
                 && ( objXZ.z <= i_GridPos.z && i_GridPos.z < objXZ.z + i_GridXCount ) )
                {
                    return true;
                }   // if
                break;
        }   // switch
        return false;
    }   // IsFieldObjectSelected

    /// <summary>
    /// Searches the newest entries first, so where footprints overlap the most recently added
    /// placement wins. Entries with a null object are removed during the search, so even a lookup
    /// can change the list.
    /// </summary>
    public bool GetFieldObjectInfo(SIVectorXZ i_GridPos, out SFieldObjectInfo o_FieldObjInfo)
    {
        for (int i = m_FieldObjectInfos.Count - 1; i >= 0; --i)
        {
            SFieldObjectInfo info = m_FieldObjectInfos[i];
            if (info.FieldObject == null)
            {
                Debug.Log("Field Obj is Null, removed Field Info");
                m_FieldObjectInfos.RemoveAt(i);
                continue;
            }   // if

            if (IsFieldObjectSelected(i_GridPos, info.FieldObject))
            {
                o_FieldObjInfo = info;
                return true;
            }   // if
        }   // foreach

        o_FieldObjInfo = SFieldObjectInfo.Invalid;
        return false;
    }   // GetFieldObjectInfo

    private bool ValidateMapData()
    {
        return ValidateMapData(m_MapData, 1);
    }   // ValidateMapData

    private bool ValidateMapData(string i_MapData, int i_AddStackDepth = 0)
    {
        return true;
    }   // ValidateMapData

    /// <summary>
    /// State machine over m_MapData. The expected delimiter changes after each field, and the
    /// trimmed text before it goes into the current row. Completed rows are appended to
    /// o_FieldObjInfos, which is not cleared first, and carry no FieldObject. m_MapData must not be
    /// null.
    /// </summary>
    public void ParseMapData(List<SFieldObjectInfo> o_FieldObjInfos)
    {
        char delimeter = DELIMITER_TYPE;
        int delimeterType = 0;
        int startPos = 0;
        int endPos = m_MapData.IndexOf(delimeter, startPos);
        bool isBelonging = false;
        // One row value is reused for every line. Being a struct, Add stores a copy, and each
        // completed line sets all five save fields before it is added.
        SFieldObjectInfo elem = SFieldObjectInfo.Invalid;
        // Text after the last delimiter found is ignored, so a final row that lacks its newline
        // terminator is never added.
        while (endPos != -1)
        {
            string value = m_MapData.Substring(startPos, endPos - startPos).Trim();
            switch (delimeterType)
            {
                case 0:         // BLEF/ID:X,Z;R#Y
                    // A type other than B or F keeps the isBelonging value from the previous row.
                    if (value == TYPE_BELONGING)
                    {
                        isBelonging = true;
                    }   // if
                    else if (value == TYPE_FIELDOBJ)
                    {
                        isBelonging = false;
                    }   // else if
                    delimeter = DELIMITER_ID;
                    ++delimeterType;
                    break;
                case 1:         // B/ID:X,Z;R#Y
                    if (isBelonging)
                    {
                        // Belonging ids are read as long and mapped to a resource id through the
                        // user's saved field objects.
                        long id = value.ToLong();
                        elem.SaveData.FieldObjectID = CSaveDataManager.Instance.UserData.GetFieldObjectID(id);
                    }   // if
                    else
                    {
                        // int.Parse throws on a non-numeric F id, which aborts the whole parse.
                        elem.SaveData.FieldObjectID = int.Parse(value);
                    }   // else
                    delimeter = DELIMITER_POS;
                    ++delimeterType;
                    break;
                case 2:         // BID:X,Z;R#Y
                    elem.SaveData.GridX = value.ToInt(-1);
                    delimeter = DELIMITER_ROT;
                    ++delimeterType;
                    break;
                case 3:         // BID,X;R#Y
                    elem.SaveData.GridZ = value.ToInt(-1);
                    delimeter = DELIMITER_TEAM;
                    ++delimeterType;
                    break;
                case 4:         // BID,XZ;R#Y
                    // Rotation is stored by enum name, such as None; Enum.Parse throws on a name
                    // it does not know.
                    elem.SaveData.Rotate = (EFieldRotation)Enum.Parse(typeof(EFieldRotation), value);
                    delimeter = LINE_TERMINATOR;
                    ++delimeterType;
                    break;
                case 5:         // FID,X,ZR#Y
                    elem.SaveData.TeamId = value.ToInt(-1);
                    delimeter = DELIMITER_TYPE;

                    // Only rows whose team is not -1 are kept. For example, F/101:3,4;None#0
                    // followed by a newline yields id 101, cell (3,4), rotation None and team 0,
                    // and is added.
                    if (elem.HasValidSaveData())
                    {
                        o_FieldObjInfos.Add(elem);
                    }   // if

                    delimeterType = 0;
                    break;
            }   // switch

            // The search resumes just past the delimiter found. Extra newlines, such as the blank
            // line left when a fixed-up row gets a second terminator, fall into the next type
            // value and are removed by Trim.
            startPos = endPos + 1;
            endPos = m_MapData.IndexOf(delimeter, startPos);
        }   // while

        Debug.Log("Parsed Map Data. (" + o_FieldObjInfos.Count + ") " + m_MapData);
    }   // ParseMapData

    /// <summary>
    /// Counts rows by parsing into a throwaway list, so spawned objects and m_FieldObjectInfos are
    /// not affected.
    /// </summary>
    public int GetFieldObjetsCount()
    {
        if (!ValidateMapData())
        {
            return -1;
        }   // if

        var tmpFieldObjInfos = new List<SFieldObjectInfo>();
        ParseMapData(tmpFieldObjInfos);

        return tmpFieldObjInfos.Count;
    }   // GetFieldObjetsCount

    /// <summary>
    /// Also splits rows by GridZ against mapSize.z. With a map length of 10, a row at z 3 counts
    /// toward o_ZMCount and one at z 12 toward o_ZPCount. Both outputs are zeroed first, so they
    /// are set even on a -1 return.
    /// </summary>
    public int GetFieldObjetsCount(out int o_ZMCount, out int o_ZPCount)
    {
        o_ZMCount = o_ZPCount = 0;

        if (!ValidateMapData())
        {
            return -1;
        }   // if

        var tmpFieldObjInfos = new List<SFieldObjectInfo>();
        ParseMapData(tmpFieldObjInfos);
        int mapLength = mapSize.z;
        foreach (var fieldObjInfo in tmpFieldObjInfos)
        {
            int posZ = fieldObjInfo.SaveData.GridZ;
            if (posZ < mapLength)
            {
                ++o_ZMCount;
            }   // if
            else
            {
                ++o_ZPCount;
            }   // else
        }   // foreach

        return tmpFieldObjInfos.Count;
    }   // GetFieldObjetsCount

    /// <summary>
    /// Stores the text as the current map data, then runs the parameterless version and finishes
    /// when it does.
    /// </summary>
    public IEnumerator CreateMapCoroutine(string i_MapData)
    {
        if (!ValidateMapData(i_MapData))
        {
            yield break;
        }   // if

        m_MapData = i_MapData;
        yield return StartCoroutine(CreateMapCoroutine());
    }   // CreateMapCoroutine

    /// <summary>
    /// Loads a base map's settings and placement rows into this component without spawning
    /// anything, and creates the grid only if none exists yet. An empty md means the base map's own
    /// rows are used. Parsed rows are appended to m_FieldObjectInfos without clearing it and have
    /// no objects until CreateMapCoroutine runs.
    /// </summary>
    public void ReadMapData(IBaseMapDef baseMap, string md) {
    	// check
    	if (baseMap != null) {
    		
    	} else {
    		Debug.LogError("Problem with basemap");
    		return;
    	}
    	
    	// get basemap data
    	mapSize = baseMap.MapSize;
        if (m_FieldGrid == null)
        {
            initialMapData();
        }
    	m_environmentObject = baseMap.EnvironmentInfo;
    	subAreaInfoList = baseMap.SubAreaInfoList;

        HasHeadQuarter = baseMap.HasHeadquarter;
        ExtraSpawnPoint = baseMap.ExtraSpawnPoint;
        
        if (md == string.Empty) {
            m_MapData = ReadRawBasemap(baseMap);
    	}
        else {
            m_MapData = md;
        }
    	ParseMapData(m_FieldObjectInfos);
    }
    
    /// <summary>
    /// Rebuilds placements from m_MapData: clears the info list, parses into a temporary list,
    /// waits one frame, then spawns the rows one after another, waiting for each. It stops at once
    /// when no grid exists. Objects already spawned are not destroyed here; ClearMapData does that.
    /// </summary>
    public IEnumerator CreateMapCoroutine()
    {
        if (m_FieldGrid == null || !ValidateMapData())
        {
            yield break;
        }   // if

        Debug.Log("===== CREATE MAP =====\n" + m_MapData);
        
        m_FieldObjectInfos.Clear();
        
        var tmpFieldObjInfos = new List<SFieldObjectInfo>();
        ParseMapData(tmpFieldObjInfos);
        yield return null;

        Debug.Log("Creating map: " + tmpFieldObjInfos.Count);
        for (int i = 0; i < tmpFieldObjInfos.Count; ++i)
        {
            var tmpObjInfo = tmpFieldObjInfos[i];

            SIVectorXZ gridXZ = new SIVectorXZ();
            gridXZ.x = tmpObjInfo.SaveData.GridX;
            gridXZ.z = tmpObjInfo.SaveData.GridZ;
            // Rows with a -1 cell, team -1, an undefined rotation, a cell for which the grid gives
            // no centre, or a negative id are skipped, so one bad row does not halt the build.
            if (gridXZ.x == -1 || gridXZ.z == -1)
            {
                continue;
            }   // if

            int teamId = tmpObjInfo.SaveData.TeamId;
            if (teamId == -1)
            {
                continue;
            }   // if

            if (!Enum.IsDefined(typeof(EFieldRotation), tmpObjInfo.SaveData.Rotate))
            {
                continue;
            }   // if

            EFieldRotation rotation = tmpObjInfo.SaveData.Rotate;

            Vector3 objPos = new Vector3();
            if (m_FieldGrid.GetGridLocationCenter(gridXZ, CFieldGrid.ECoordSpace.World, out objPos))
            {
                int id = tmpObjInfo.SaveData.FieldObjectID;
                if (id >= 0)
                {
                    yield return StartCoroutine(CreateFieldObjectOnMap(objPos, id, teamId, rotation));
                }   // if
            }   // if
        }   // for

        Debug.Log("Created map " + TeamNo);
    }   // CreateMapCoroutine

    /// <summary>
    /// Writes the current placements into a base-map definition and pushes it to the database.
    /// i_MapID is a position in the database's base-map order, not an id: with i_MapID 2, the
    /// callback records the Id of the third definition it visits and returns false there. If no
    /// loaded BaseMapDef asset has that Id, an error is logged and nothing is written.
    /// </summary>
    public void SaveMapData(int i_MapID)
    {
        int count = 0;
        int baseMapId = 0;
        CResourceManager.Instance.DB.ForEachBaseMapDef((def) =>
            {
            	if (i_MapID == count) {
            		baseMapId = def.Id;
            		return false;
            	}
            	++count;
                return true;
            }
        );
        string basemapUrl = "ScriptableObjects/BaseMapDef";
        CSO_BaseMapDef[] baseArray = Resources.LoadAll<CSO_BaseMapDef>(basemapUrl);
        CSO_BaseMapDef basemap = null;
        // When several assets share the Id, the last one in the loaded array is used.
        foreach (CSO_BaseMapDef bMap in baseArray) {
        	if (bMap.m_Def.Id == baseMapId) {
        		basemap = bMap;
        	}
        }
        
        if (basemap == null) {
        	Debug.LogError("Not Found Def");
        	return;
        }
        
        StringBuilder mapData = new StringBuilder();
        // Rows come out in reverse list order, as ID:X,Z;Rotation#Team lines without a type
        // prefix, the base-map form that ReadRawBasemap later prefixes with F/. Entries with a
        // null object are removed on the way.
        for (int i = m_FieldObjectInfos.Count - 1; i >= 0; --i)
        {
            SFieldObjectInfo info = m_FieldObjectInfos[i];
            if (info.FieldObject == null)
            {
                Debug.Log("Field Obj is Null, removed Field Info");
                m_FieldObjectInfos.RemoveAt(i);
                continue;
            }   // if

            // The id comes from the spawned object's definition rather than
            // SaveData.FieldObjectID. Append writes the rotation by its enum name, which is what
            // ParseMapData expects.
            mapData.Append(info.FieldObject.FieldObjectDef.Id.ToString());
            mapData.Append(':');

            mapData.Append(info.SaveData.GridX).Append(DELIMITER_POS);
            mapData.Append(info.SaveData.GridZ).Append(DELIMITER_ROT);
            mapData.Append(info.SaveData.Rotate).Append(DELIMITER_TEAM);
            mapData.Append(info.SaveData.TeamId).Append(LINE_TERMINATOR);
        }   // foreach

        basemap.m_Def.mapData = mapData.ToString();
        CResourceManager.Instance.DB.Overwrite(basemap.m_Def);
    }   // SaveMapData


    /// <summary>
    /// Empties the grid, destroys every spawned user object and forgets all placements. It then
    /// restamps the fixed objects so they stay marked on the grid.
    /// </summary>
    public void ClearMapData()
    {
        SFieldGridElement gridElem = SFieldGridElement.ValidEmptyElement;
        m_FieldGrid.CheckValidAction(
            (grid) =>
            {
                grid.FillAllGridElements(ref gridElem);
            }
        );

        foreach (var info in m_FieldObjectInfos)
        {
            if (info.FieldObject == null)
            {
                continue;
            }   // if

            DestroyResource(info.FieldObject.gameObject);
        }   // foreach

        m_FieldObjectInfos.Clear();
        SetGridAttr_FixedObjects();
    }   // ClearMapData

    /// <summary>
    /// Destroys every fixed object, resets each one's non-placeable area to Enable, then empties
    /// the list. A null list is treated as empty.
    /// </summary>
    public void ClearFixedFieldObjects(){
            if (m_FixedFieldObjects == null)
            {
                return;
            }   // if

            foreach (CFieldObject obj in m_FixedFieldObjects)
            {
                DestroyResource(obj.gameObject);
                SetGridAttr(obj, true, SFieldGridElement.EElementAttr.Enable, false);
            }   // foreach

            m_FixedFieldObjects.Clear();

	}   // ClearFixedFieldObjects

    /// <summary>
    /// Upgrades a short base-map row ID:X,Z by appending the default rotation and team, so 101:3,4
    /// becomes 101:3,4;None#0 followed by a newline. Rows that already carry a rotation or team, or
    /// that do not split into one id and exactly two coordinates, come back unchanged.
    /// </summary>
    public static string FixupBaseMapDataStr(string i_BaseMapDataStr)
    {
        string str = i_BaseMapDataStr;

        string[] elems = str.Split(DELIMITER_ID);
        if (elems.Length != 2)
        {
            return i_BaseMapDataStr;
        }   // if

        string[] poses = elems[1].Split(DELIMITER_POS);
        if (poses.Length != 2)
        {
            return i_BaseMapDataStr;
        }   // if

        if (poses[1].IndexOf(DELIMITER_ROT) >= 0 ||
            poses[1].IndexOf(DELIMITER_TEAM) >= 0)
        {
            return i_BaseMapDataStr;
        }   // if

        return str + DELIMITER_ROT + EFieldRotation.None.ToString() + DELIMITER_TEAM + 0.ToString() + LINE_TERMINATOR;
    }   // FixupBaseMapDataStr

    /// <summary>
    /// Turns a base map's rows into B rows. For each row it calls SetFieldObjectData with an on-map
    /// belonging record and writes the returned id in place of the resource id. Rows with a
    /// malformed shape, a resource id of 0, or a returned id of 0 are skipped.
    /// </summary>
    public static string ReadBasemapAsBelonging(int i_BasemapID)
    {
        if (i_BasemapID == 0)
        {
            return string.Empty;
        }   // if

        StringBuilder mapData = new StringBuilder();

        var baseMapDef = CResourceManager.Instance.DB.GetBaseMapDef(i_BasemapID);
        if (baseMapDef.CheckNull())
        {
            return string.Empty;
        }   // if

        var elems = baseMapDef.MapData.Split(LINE_TERMINATOR);
        // Capacity grows by the source length plus two characters per row, as an estimate of the
        // output size.
        mapData.Capacity += baseMapDef.MapData.Length + elems.Length * 2;

        foreach (var elem in elems)
        {
            if (string.IsNullOrEmpty(elem))
            {
                continue;
            }   // if

            string str = FixupBaseMapDataStr(elem);
                
            string[] ids = str.Split(DELIMITER_ID);

            if (ids.Length != 2)
            {
                continue;
            }   // if

            string[] pos = ids[1].Split(DELIMITER_POS);
            if( pos.Length != 2)
            {
                continue;
            }   // if

            int resourceID = ids[0].ToInt();
            if (resourceID == 0)
            {
                continue;
            }   // if

            var newFieldObjData = new CUserFieldObjectData()
            {
                fieldObjectId = resourceID,
                onMap = true
            };

            long id = CSaveDataManager.Instance.UserData.SetFieldObjectData(newFieldObjData);
            if (id == 0)
            {
                continue;
            }   // if

            mapData.Append(TYPE_BELONGING);
            mapData.Append(DELIMITER_TYPE);

            mapData.Append(id.ToString());
            mapData.Append(DELIMITER_ID);

            // The rest of the row after the id is copied as is. A fixed-up row already ends in a
            // newline, so the appended terminator leaves a blank line that ParseMapData trims
            // away.
            mapData.Append(ids[1]);
            mapData.Append(LINE_TERMINATOR);
        }   // foreach

        return mapData.ToString();
    }   // ReadBasemapAsBelonging

    /// <summary>
    /// Prefixes every non-empty base-map row with F/ after fixing it up; a base map id of 0 or an
    /// unknown definition gives an empty string.
    /// </summary>
    public static string ReadBasemap(int i_BasemapID)
    {
        if (i_BasemapID == 0)
        {
            return string.Empty;
        }   // if

        StringBuilder mapData = new StringBuilder();

        var baseMapDef = CResourceManager.Instance.DB.GetBaseMapDef(i_BasemapID);
        if (baseMapDef.CheckNull())
        {
            return string.Empty;
        }   // if

        var elems = baseMapDef.MapData.Split(LINE_TERMINATOR);
        mapData.Capacity += baseMapDef.MapData.Length + elems.Length * 2;

        foreach (var elem in elems)
        {
            if (string.IsNullOrEmpty(elem))
            {
                continue;
            }   // if

            string str = FixupBaseMapDataStr(elem);

            mapData.Append(TYPE_FIELDOBJ);
            mapData.Append(DELIMITER_TYPE);
            mapData.Append(str);
            mapData.Append(LINE_TERMINATOR);
        }   // foreach

        return mapData.ToString();
    }   // ReadBasemap

    /// <summary>
    /// Emits one row per user-placed object. With i_bUseFieldObjID, the object's belonging id is
    /// resolved to a resource id and written as an F row, and objects whose belonging record is
    /// missing are left out. Otherwise the belonging id itself is written as a B row. A null map
    /// data gives an empty string.
    /// </summary>
    public static string ReadUsermap(IUserMapData i_UsermapData, bool i_bUseFieldObjID)
    {
        if (i_UsermapData.CheckNull())
        {
            return string.Empty;
        }   // if

        StringBuilder mapData = new StringBuilder();
        // About ten characters per object are reserved up front.
        mapData.Capacity += i_UsermapData.ObjectCount * 10;

        for (int i = 0; i < i_UsermapData.ObjectCount; ++i)
        {
            IUserMapObjectData objData = i_UsermapData.GetObjectData(i);

            if (i_bUseFieldObjID)
            {
                var user_objData = CSaveDataManager.Instance.UserData.GetFieldObjectData(objData.FieldObjectBelongingId);
                if (user_objData.CheckNull())
                {
                    continue;
                }   // if

                mapData.Append(TYPE_FIELDOBJ);
                mapData.Append(DELIMITER_TYPE);

                mapData.Append(user_objData.FieldObjectId.ToString());
                mapData.Append(DELIMITER_ID);
            }   // if
            else
            {
                mapData.Append(TYPE_BELONGING);
                mapData.Append(DELIMITER_TYPE);

                mapData.Append(objData.FieldObjectBelongingId.ToString());
                mapData.Append(DELIMITER_ID);
            }   // else

            mapData.Append(objData.GridPosX.ToString());
            mapData.Append(DELIMITER_POS);

            mapData.Append(objData.GridPosZ.ToString());
            mapData.Append(DELIMITER_ROT);

            mapData.Append(objData.Rotation.ToString());
            mapData.Append(DELIMITER_TEAM);

            mapData.Append(objData.TeamId.ToString());
            mapData.Append(LINE_TERMINATOR);
        }   // for

        return mapData.ToString();
    }   // ReadUsermap

    /// <summary>
    /// Id 0 gives an empty string; otherwise the lookup result, null included, goes to the overload
    /// below.
    /// </summary>
    public static string ReadRawBasemap(int i_BasemapID)
    {
        if (i_BasemapID == 0)
        {
            return string.Empty;
        }   // if
        
        var baseMapDef = CResourceManager.Instance.DB.GetBaseMapDef(i_BasemapID);
        return ReadRawBasemap(baseMapDef);
    }
    /// <summary>
    /// Produces the same F rows as ReadBasemap from a definition already in hand; ReadMapData uses
    /// it when no map text is supplied.
    /// </summary>
    public static string ReadRawBasemap(IBaseMapDef baseMapDef)
    {
        StringBuilder mapData = new StringBuilder();

        if (baseMapDef.CheckNull())
        {
            return string.Empty;
        }   // if

        var elems = baseMapDef.MapData.Split(LINE_TERMINATOR);
        mapData.Capacity += baseMapDef.MapData.Length + elems.Length * 2;

        foreach (var elem in elems)
        {
            if (string.IsNullOrEmpty(elem))
            {
                continue;
            }   // if

            string str = FixupBaseMapDataStr(elem);

            mapData.Append(TYPE_FIELDOBJ);
            mapData.Append(DELIMITER_TYPE);
            mapData.Append(str);
            mapData.Append(LINE_TERMINATOR);
        }   // foreach

        return mapData.ToString();
    }   // ReadRawBasemap

    /// <summary>
    /// Looks up the user's saved map by id and converts it; an unknown id gives an empty string.
    /// </summary>
    public static string ConvertUserMapData2UserMapInfo(int i_PlayMapID, bool i_bUseFieldObjID)
    {
        var usermapData = CSaveDataManager.Instance.UserData.GetMapData(i_PlayMapID);
        if (usermapData.CheckNull())
        {
            return string.Empty;
        }   // if

        return ConvertUserMapData2UserMapInfo(usermapData, i_bUseFieldObjID);
    }   // ConvertUserMapData2UserMapInfo

    /// <summary>
    /// Base-map rows come first and the user's rows after, both in F form when i_bUseFieldObjID is
    /// set and both in B form otherwise. The B form also calls SetFieldObjectData for each base-map
    /// row.
    /// </summary>
    public static string ConvertUserMapData2UserMapInfo( IUserMapData userMapData, bool i_bUseFieldObjID)
    {
        StringBuilder mapData = new StringBuilder();
        if (i_bUseFieldObjID)
        {
            mapData.Append(ReadBasemap(userMapData.BaseMapId));
        }   // if
        else
        {
            mapData.Append(ReadBasemapAsBelonging(userMapData.BaseMapId));
        }   // else
        mapData.Append(ReadUsermap(userMapData, i_bUseFieldObjID));
        return mapData.ToString();
    }   // ConvertUserMapData2UserMapInfo
	
    /// <summary>
    /// Base-map rows only, with no user rows.
    /// </summary>
    public static string ConvertBaseMapData2UserMapInfo(int i_BaseMapId)
    {
		return ReadRawBasemap(i_BaseMapId);
    }   // ConvertBaseMapData2UserMapInfo

    /// <summary>
    /// Counts how often each resource id appears in a base map. Rows are split only on the id
    /// separator and are not fixed up, and rows whose id reads as 0 are skipped. For rows 101:1,1,
    /// 101:2,2 and 205:0,0, the result holds id 101 with count 2 and id 205 with count 1.
    /// </summary>
    public static List<SBasemapPlaceData> GetBasemapPlaceDataList(int i_BaseMapId)
    {
        var basemapPlaceDataList = new List<SBasemapPlaceData>();
        if (i_BaseMapId == 0)
        {
            return basemapPlaceDataList;
        }   // if

        var baseMapDef = CResourceManager.Instance.DB.GetBaseMapDef(i_BaseMapId);
        if (baseMapDef.CheckNull())
        {
            return basemapPlaceDataList;
        }   // if

        var elems = baseMapDef.MapData.Split(LINE_TERMINATOR);

        Dictionary<int, int> cntDict = new Dictionary<int, int>();
        foreach (var elem in elems)
        {
            var ids = elem.Split(DELIMITER_ID);
            int resourceID = ids[0].ToInt();
            if (resourceID == 0)
            {
                continue;
            }   // if

            int cnt;
            if (cntDict.TryGetValue(resourceID, out cnt))
            {
                cntDict[resourceID] = ++cnt;
            }   // if
            else
            {
                cntDict[resourceID] = 1;
            }   // else
        }   // foreach

        basemapPlaceDataList.Capacity = cntDict.Count;
        foreach (var cntElem in cntDict)
        {
            SBasemapPlaceData basemapPlace;
            basemapPlace.id = cntElem.Key;
            basemapPlace.count = cntElem.Value;
            basemapPlaceDataList.Add(basemapPlace);
        }   // foreach

        return basemapPlaceDataList;
    }   // GetBasemapPlaceDataList
}   // CUserMapInfo
