/*
 * Builds a two-team static battlefield on one shared field grid from exactly two map data loaders.
 * Team 0's map sits at the low rows, and team 1's map is mirrored above it. The constructor
 * activates loader 0's scene, keeps only one directional light and takes each loader's map info.
 * It then sizes the grid as the wider map's width by the sum of both depths, and renames the
 * loaders. SetupEnvironment, SetupBackground and SetupFieldObjects all rely on that grid and those
 * map infos. SetupFieldObjects loads each team's objects and spawn points asynchronously, waits
 * for every callback, and fills FieldObjects only at the very end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace StaticMap
{
    public class CStaticMapInitializer
    {

        /// <summary>
        /// Created in initFieldInfo and used to turn grid cells into world positions.
        /// </summary>
        private CFieldGrid m_FieldGrid;

        /// <summary>
        /// Stays null until SetupFieldObjects has finished both teams.
        /// </summary>
        private CFieldObject[] m_aFieldObjects;
        
        /// <summary>
        /// Indexed by team number: 0 is the bottom map, 1 the mirrored map.
        /// </summary>
        private CUserMapInfo[] m_MapInfo;

        private CStaticMapData[] m_MapDataLoader;

        /// <summary>
        /// x is the larger map width; z is the two map depths added together.
        /// </summary>
        private SIVectorXZ m_TotalMapSize;

        private bool m_IsTutorial;

        /// <summary>
        /// Created on first use by SetFieldObjParent.
        /// </summary>
        private Transform[] m_TeamObjParent;

        /// <summary>
        /// Number of spawn point loads still in flight. It goes up before each request and down in
        /// its callback, and SetupFieldObjects waits for it to reach zero.
        /// </summary>
        private int m_PendingSpawnPoints;

        /// <summary>
        /// Added to every headquarters-based spawn position; the tutorial mode changes it per team.
        /// </summary>
        protected SIVectorXZ extraSpawnPointOffset = new SIVectorXZ(0, 0);

        /// <summary>
        /// Indexed by team; used to rename each loader.
        /// </summary>
        static readonly string[] FIELDOBJ_ROOTGO = new string[] { "MapObjTeam0", "MapObjTeam1" };

        public CStaticMapInitializer(CStaticMapData[] mapDataLoader)
        {
            // On missing or wrong-sized input the constructor returns early, and every field stays
            // unset.
            if (mapDataLoader == null || (mapDataLoader.Length != 2))
            {
                Debug.LogError("No map data loader.");
                return;
            }

            m_MapDataLoader = mapDataLoader;
            m_MapDataLoader[0].SetActiveScene();
            int cvtDirLightCount = 0;
            Light[] lights = GameObject.FindObjectsOfType<Light>();
            for (int i = 0; i < lights.Length; i++)
            {
                Light hasLight = lights[i];
                if (hasLight.type == LightType.Directional)
                {
                    // The post-increment tests the old count, so the first directional light found
                    // is kept and each later one is destroyed.
                    if (cvtDirLightCount++ > 0)
                    {
                        GameObject.Destroy(lights[i].gameObject);
                    }
                }
            }


            // The order matters: map infos and the total size both read the loaders, and the grid
            // needs the total size.
            initUserMapInfo();
            calculateTotalMapSize();
            initFieldInfo(m_TotalMapSize);

            for (int i = 0; i < m_MapDataLoader.Length; i++)
            {
                m_MapDataLoader[i].name = FIELDOBJ_ROOTGO[i];
            }
        }

        void SetFieldObjParent(CFieldObject fieldObj, int team)
        {
            if (fieldObj == null) return;

            // The two root objects are made once and reused; team must be 0 or 1 to index them.
            if (m_TeamObjParent == null)
            {
                m_TeamObjParent = new Transform[2];
                m_TeamObjParent[0] = (new GameObject("Team0")).transform;
                m_TeamObjParent[1] = (new GameObject("Team1")).transform;
            }

            fieldObj.transform.SetParent(m_TeamObjParent[team]);
        }

        public CFieldObject[] FieldObjects { get { return m_aFieldObjects; } }
        public CUserMapInfo GetMapInfo(int index) { return m_MapInfo[index]; }

        public CFieldGrid fieldGrid { get { return m_FieldGrid; } }

        public void SetTutorial(bool isTutorial)
        {
            m_IsTutorial = isTutorial;
        }

        protected void initUserMapInfo()
        {
            // The array is freshly allocated, so each slot starts null and is filled from its
            // loader.
            m_MapInfo = new CUserMapInfo[2];

            for (int i = 0; i < 2; i++)
            {
                if (m_MapInfo[i].IsNull())
                {
                    m_MapInfo[i] = m_MapDataLoader[i].mapInfo;
                    m_MapInfo[i].TeamNo = i;
                    // Both object lists start empty for this run.
                    m_MapInfo[i].FieldObjInfos.Clear();
                    m_MapInfo[i].FieldObjects.Clear();
                }
            }
        }

        void initFieldInfo(SIVectorXZ totalMapSize)
        {
            //< Create Field Grid(no Client World Sync)
            GameObject fieldGridGO = new GameObject("FieldGrid");
            m_FieldGrid = fieldGridGO.AddComponent<CFieldGrid>();
            // For example, maps of 10x8 and 12x6 give a grid of 12 by 14.
            m_FieldGrid.SetGridCount(totalMapSize.x, totalMapSize.z, true);

            SFieldGridElement ge = new SFieldGridElement();
            ge.eElemAttr = SFieldGridElement.EElementAttr.Enable;
            ge.height = 0;

            m_FieldGrid.FillAllGridElements(ref ge);
            m_FieldGrid.FieldOffset = Vector3.zero;
        }

        /// <summary>
        /// A loader with no map info adds nothing. Width takes the maximum and depth the sum, so
        /// team 1's rows start right after team 0's.
        /// </summary>
        public void calculateTotalMapSize()
        {
            int totalX = 0;
            int totalZ = 0;

            for (int i = 0; i < m_MapDataLoader.Length; i++)
            {
                CUserMapInfo mapInfo = m_MapDataLoader[i].mapInfo;
                if( mapInfo == null )
                {
                    continue;
                }

                SIVectorXZ mapSize = mapInfo.mapSize;

                totalX = Mathf.Max(mapSize.x, totalX);
                totalZ += mapInfo.mapSize.z;
            }

            m_TotalMapSize = new SIVectorXZ(totalX, totalZ);
        }

        void PositionBackground(Transform background, SIVectorXZ position)
        {
            Vector3 vPos;
            m_FieldGrid.GetGridLocationCenter(position, CFieldGrid.ECoordSpace.World, out vPos);

            // Height is dropped so the background sits at ground level.
            vPos.y = 0;
            background.position = vPos;
        }

        public IEnumerator SetupEnvironment()
        {
            CSO_EnvironmentDef environment = m_MapDataLoader[0].environment;
            if (environment != null)
            {
                // The middle cell rounds down; for example, a 12 by 14 grid gives (6, 7).
                SIVectorXZ centerXZ = new SIVectorXZ(Mathf.FloorToInt(m_FieldGrid.GridXCount * 0.5f),
                                                     Mathf.FloorToInt(m_FieldGrid.GridZCount * 0.5f));
                Vector3 vObjPos;
                m_FieldGrid.GetGridLocationCenter(centerXZ, CFieldGrid.ECoordSpace.World, out vObjPos);
                vObjPos.y = 0;
                vObjPos.x = vObjPos.x * 0.83f;
                vObjPos.z = vObjPos.z * 0.625f;
                // This class is not a MonoBehaviour, so loader 0 hosts the generation coroutine,
                // and this coroutine waits for it.
                yield return m_MapDataLoader[0].StartCoroutine(
                    environment.GenerateEnvironment(vObjPos)
                );
            }
            yield break;
        }

        public void SetupBackground()
        {
            // 배경
            Transform myBg = m_MapDataLoader[0].background;
            if (myBg != null)
            {
                // Team 0's background anchors at cell (0, 0); team 1's is turned around and
                // anchored at the far corner cell.
                PositionBackground(myBg, SIVectorXZ.Zero);
            }

            Transform enemyBg = m_MapDataLoader[1].background;
            if (enemyBg != null)
            {
                enemyBg.Rotate(new Vector3(0, 180f, 0));
                PositionBackground(enemyBg, new SIVectorXZ(m_TotalMapSize.x - 1, m_TotalMapSize.z - 1));
            }

            // 지오메트리 쉬프팅
            int shiftDelta = m_MapInfo[1].mapSize.x - m_MapInfo[0].mapSize.x;
            // Each background moves half the width difference in opposite directions, using
            // integer division. For example, widths 10 and 13 give a delta of 3, so one moves +1
            // and the other -1.
            if (myBg != null) myBg.position += new Vector3(shiftDelta / 2, 0f, 0f);
            if (enemyBg != null) enemyBg.position += new Vector3(-shiftDelta / 2, 0f, 0f);
        }
        
        // 가로축으로 반전.
        SIVectorXZ GetOffsetLocationForTeam(SIVectorXZ pos, int teamNumber)
        {
            // Guards against use before initUserMapInfo has filled both slots; the position is
            // returned unchanged.
            if (m_MapInfo.Length < 2 || m_MapInfo[1] == null)
            {
                Debug.LogError("Please fill m_MapInfo first");
                return pos;
            }

            SIVectorXZ offsetPos = pos;

            if (teamNumber == 1)
            {
                // Team 1 is mirrored in x and z and stacked above team 0. For example, with team 1
                // size (10, 8) and team 0 depth 6, position (2, 1) becomes (7, 12), and team 1's
                // rows 0 to 7 land on rows 13 to 6.
                offsetPos = new SIVectorXZ((m_MapInfo[1].mapSize.x - 1) - pos.x, (m_MapInfo[1].mapSize.z - pos.z) + (m_MapInfo[0].mapSize.z - 1));
            }
            
            return offsetPos;
        }

        // 가로축으로 반전.
        protected EFieldRotation GetOffsetRotationForTeam(EFieldRotation in_rot, int team_number)
        {
            // For team 1 every rotation is turned 180 degrees: None and 180 swap, as do 90 and
            // 270. Other values log an error and fall back to None.
            if (team_number == 1)
            {
                switch (in_rot)
                {
                case EFieldRotation.None:
                    return EFieldRotation.Clockwise180;

                case EFieldRotation.Clockwise180:
                    return EFieldRotation.None;

                case EFieldRotation.Clockwise90:
                    return EFieldRotation.Clockwise270;

                case EFieldRotation.Clockwise270:
                    return EFieldRotation.Clockwise90;

                default:
                    Debug.LogError("FieldObject Rotation None or 180 Only Supported...");
                    return EFieldRotation.None;
                }
            }


            return in_rot;
        }
        
        void createSpawnPoint(SIVectorXZ spawnXZ
                              , List<CFieldObject> o_AddList
                              , int i_TeamID
            )
        {
            // The grid indices are used directly as world x and z; the callback stores the real
            // grid cell on the unit.
            Vector3 unsafeSpawnPos = new Vector3((float)spawnXZ.x,
                                                       0.0f,
                                                    (float)spawnXZ.z);

            Quaternion rot = Quaternion.identity;
            if (i_TeamID == 1)
            {
                rot = Quaternion.Euler(new Vector3(0, 180, 0));
            }

            // The count rises before the request, so the wait in SetupFieldObjects covers this
            // load even if the callback comes later. The callback lowers it even when the result
            // is not a spawn point unit.
            m_PendingSpawnPoints += 1;
            CFieldObject.InstantiateFieldObjectAsync(true,
                                                     120000000,
                                                     i_TeamID,
                                                     unsafeSpawnPos,
                                                     rot,
                                                     (obj) =>
                                                     {
                                                        m_PendingSpawnPoints -= 1;
                                                        CSpawnPointUnit spUnit = obj as CSpawnPointUnit;
                                                        if (spUnit != null)
                                                        {
                                                            spUnit.GridXZ = spawnXZ;
                                                            o_AddList.Add(spUnit);

                                                            SetFieldObjParent(spUnit, i_TeamID);
                                                        }
                                                     });
        }

        protected virtual IEnumerator InstantiateSpawnPoints(CUserMapInfo i_MapInfo
                                                      , List<CFieldObject> i_OriginalList
                                                      , List<CFieldObject> o_AddList
                                                      , int i_TeamID)
        {
            if (i_MapInfo.CheckNull() ||
                i_OriginalList.CheckNull() ||
                o_AddList.CheckNull())
            {
                yield break;
            }

            // A map without a headquarters uses its extra spawn list, mirrored for the team. Only
            // when that list is empty does the method fall through to the headquarters search.
            if (i_MapInfo.HasHeadQuarter == false)
            {
                for (int i = 0; i < i_MapInfo.ExtraSpawnPoint.Count; ++i)
                {
                    SIVectorXZ spawnXZ = GetOffsetLocationForTeam(i_MapInfo.ExtraSpawnPoint[i], i_TeamID);
                    createSpawnPoint(spawnXZ, o_AddList, i_TeamID);
                }

                if (i_MapInfo.ExtraSpawnPoint.Count != 0)
                {
                    yield break;
                }
            }
            
            // Only the first headquarters in the team's list is used; if there is none, no spawn
            // points are made.
            CHeadquartersUnit hq = i_OriginalList.Find(obj => obj.ObjectType == EFieldObjectType.Headquarters) as CHeadquartersUnit;

            if (hq.CheckNull() || hq.FieldGrid.CheckNull())
            {
                yield break;
            }

            SIVectorXZ defBaseXZ = hq.GridXZ;
            // At most 4 spawn points, and fewer when the whole grid has under 4 columns.
            int bottomSidePerson = Mathf.Clamp(hq.FieldGrid.GridXCount, 0, 4);
            for (int i = 0; i < bottomSidePerson; ++i)
            {
                // Example: team 0, headquarters at (5, 2), grid depth 14 and zero offset give
                // (5,16), (6,16), (7,16) and (8,16). Team 1 steps in the opposite x and z
                // directions instead.
                SIVectorXZ spawnXZ = defBaseXZ + new SIVectorXZ(i, hq.FieldGrid.GridZCount) + extraSpawnPointOffset; ;

                if( i_TeamID == 1)
                {
                    spawnXZ = defBaseXZ + new SIVectorXZ(-i,-hq.FieldGrid.GridZCount) + extraSpawnPointOffset; ;
                }

                createSpawnPoint(spawnXZ, o_AddList, i_TeamID); 
            }
        }

        public IEnumerator SetupFieldObjects()
        {
            List<CFieldObject> allFieldObjs = new List<CFieldObject>();
            // Shared with the load callbacks: it rises per request and falls in each callback.
            int waiting_async = 0;
            for (int teamno = 0; teamno < 2; ++teamno)
            {
                List<CFieldObject> teamObj = new List<CFieldObject>();
                CStaticFieldObject[] staticFieldObj = m_MapDataLoader[teamno].GetStaticFieldObjects();
                for (int i = 0; i < staticFieldObj.Length; i++)
                {
                    CStaticFieldObject currStaticFieldObj = staticFieldObj[i];
                    int fieldObjId = currStaticFieldObj.fieldObjDefId;
                    IFieldObjectDef def = CMonoSingleton<CResourceManager>.Instance.DB.GetFieldObjectDef(fieldObjId);
                    // An object whose definition id is not in the database is skipped.
                    if (def == null)
                    {
                        continue;
                    }

                    SIVectorXZ final_sipos = GetOffsetLocationForTeam(currStaticFieldObj.GridXZ, teamno);
                    Vector3 pos;
                    m_FieldGrid.GetGridLocationCenter(final_sipos, CFieldGrid.ECoordSpace.World, out pos);
                    EFieldRotation final_rotation = GetOffsetRotationForTeam(currStaticFieldObj.rotation, teamno);
                    while (waiting_async > 5) yield return null;
                    // The wait above starts a new request only when 5 or fewer are pending, so at
                    // most 6 loads run at once.
                    waiting_async += 1;
                    CFieldObject.InstantiateFieldObjectAsync(true,
                                                             fieldObjId,
                                                             teamno,
                                                             pos,
                                                             CFieldRotation.GetQuaternion(final_rotation),
                                                             (obj) =>
                                                             {
                                                                 waiting_async -= 1;
                                                                 allFieldObjs.Add(obj);
                                                                 teamObj.Add(obj);

                                                                SetFieldObjParent(obj, teamno);
                                                             });
                }

                while (waiting_async > 0) yield return null;

                // By now every object of this team has loaded; one more frame passes before spawn
                // points are built from teamObj.
                yield return null;

                //< Team Spawn Point는 Team Field 배치에 종속
                if (m_IsTutorial)
                {
                    // In the tutorial, team 0's spawn points move 7 rows further and team 1's get
                    // no offset. Outside the tutorial the offset stays at its starting (0, 0).
                    extraSpawnPointOffset = (teamno == 0) ? new SIVectorXZ(0, 7) : new SIVectorXZ(0, 0);
                }

                // The map info hosts the coroutine. teamObj is searched for the headquarters,
                // while new spawn points go into allFieldObjs only.
                yield return m_MapInfo[teamno].StartCoroutine(InstantiateSpawnPoints(m_MapInfo[teamno],
                                                                              teamObj,
                                                                              allFieldObjs,
                                                                              teamno)
                                                      );
                while (m_PendingSpawnPoints > 0) yield return null;
                // All spawn point callbacks for this team have run before the next team starts.
                yield return null;
            }

            yield return null;
            // FieldObjects is filled only after both teams have fully loaded.
            m_aFieldObjects = allFieldObjs.ToArray();
        }

        public void Clean()
        {
            // Cleans the editor objects of each loader in turn.
            for(int i = 0; i < m_MapDataLoader.Length; i ++)
            {
                Debug.Log("CleanMap" + i + " EditorObjects");
                m_MapDataLoader[i].CleanEditorObjects();
            }
        }
    }
}
