/*
 * Builds and drives a pawn that stands on the game's field grid, taking its character definition
 * and level from two-element instantiation data. Its maximum health comes from per-level
 * performance parameters until an explicit maximum is set. InstantiateBattleFieldPawn packs [id,
 * level] for APawn.InstantiatePawn, and SetupByInstantiationData unpacks that same layout. Awake
 * clears the fields before base.Awake and warns if no definition is present afterwards. Movement
 * runs an A* search over a wall map built from cell heights, then GetNextPathMovePosition consumes
 * nodes while horizontal raycasts stay clear. The cover methods read gap attributes between
 * neighbouring cells to choose a cover state, a facing side, sideways moves, climb-overs and the
 * nearest cover point on other field objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MoreLinq;
using UniLinq;

public class CBattleFieldPawn : APawn
{
	/// <summary>
	/// Result of CheckCoverState: a low cover edge gives CrouchingCover and a high one gives
	/// StandingCover; low wins when a cell has both.
	/// </summary>
	public enum ECoverState
	{
		None,
		StandingCover,	// 立ちカバー
		CrouchingCover,	// しゃがみカバー
	}
	/// <summary>
	/// The numeric values -1, 0 and 1 match the sign that CoverDirToMoveDirX returns.
	/// CalcCoveringTransform rejects Neutral.
	/// </summary>
	public enum ECoverDir
	{
		Left = -1,
		Neutral = 0,
		Right = 1,
	}
	protected ICharacterDef m_CharacterDef;
	protected int m_Level;
	/// <summary>
	/// Latched true by SetMaxHealth_Impl so that MaxHealth falls back to the base value; Awake and
	/// SetupByInstantiationData clear it again.
	/// </summary>
	private bool m_OverwriteMaxHealth;

	/// <summary>
	/// Fallback chain: the base name if it is non-empty, then the character definition's name, then
	/// the literal "Player".
	/// </summary>
	public override string DisplayName
	{
		get
		{
			var retName = base.DisplayName;
			if ( !string.IsNullOrEmpty(retName) ) return retName;
			if ( this.CharacterDef != null ) return this.CharacterDef.Name;
			return "Player";
		}
	}
	public CFieldGrid BattleFieldGrid
	{
		get
		{
			var gameInfo = this.GameInfoBase;
			if(gameInfo!=null)
				return gameInfo.FieldGrid;
			return null;
		}
	}
	public ICharacterDef CharacterDef
	{
		get{ return m_CharacterDef; }
		set{m_CharacterDef=value;}
	}
	public int Level{get{return m_Level;}}
	/// <summary>
	/// Looked up on every access from the current m_Level, so it follows any level change; null
	/// when no definition is set.
	/// </summary>
	public ICharacterPerfParams CurrentPerfParams
	{
		get{return (m_CharacterDef==null)?null:m_CharacterDef.GetPerfParams(m_Level);}
	}
	/// <summary>
	/// The per-level value is used only when perf params exist and no explicit maximum has been set
	/// since the last setup.
	/// </summary>
	public override float MaxHealth
	{
		get{
			var perfParams = this.CurrentPerfParams;
			if(perfParams==null)return base.MaxHealth;
			if( m_OverwriteMaxHealth ) return base.MaxHealth;
			return perfParams.MaxHealth;
		}
	}

	/// <summary>
	/// Returns null for an unknown character id. If the spawned pawn is not a CBattleFieldPawn, its
	/// game object is destroyed and null is returned, so callers never get a pawn of the wrong
	/// type.
	/// </summary>
	public static CBattleFieldPawn InstantiateBattleFieldPawn(bool i_bSceneObject, int i_CharaId, int i_CharaLevel, Type i_ControllerClass, Vector3 i_vPos, Quaternion i_qRot)
	{
		var charaDef = CResourceManager.Instance.DB.GetCharacterDef(i_CharaId);

		if(charaDef==null)return null;

		// Order matters: SetupByInstantiationData reads index 0 as the character id and index 1 as
		// the level.
		object[] data = new object[]{i_CharaId,i_CharaLevel};
		var pawn = APawn.InstantiatePawn(i_bSceneObject,charaDef.ModelResPath,i_ControllerClass,i_vPos,i_qRot,data,true);
		var retPawn = pawn as CBattleFieldPawn;
		if(retPawn==null){
			if(pawn!=null){CMonoBehaviour.DestroyResource(pawn.gameObject);}
			return null;
		}
		return retPawn;
	}

	protected override void AddEssentialComponents() {}
	
	/// <summary>
	/// Data of any length other than two is ignored silently. Both elements are unboxed as int, so
	/// non-int entries throw InvalidCastException.
	/// </summary>
	protected override void SetupByInstantiationData(object[] i_aData)
	{
		if(i_aData==null)return;
		if(i_aData.Length!=2)return;

		var charaId = (int)i_aData[0];
		m_CharacterDef = CResourceManager.Instance.DB.GetCharacterDef(charaId);
		m_Level = (int)i_aData[1];
		// Clearing the override makes the newly configured character's per-level max health take
		// effect.
		m_OverwriteMaxHealth = false;
	}

	/// <summary>
	/// Any explicit max health latches the override until the next setup or Awake.
	/// </summary>
	protected override void SetMaxHealth_Impl(float i_MaxHealth,bool i_bResetHealth)
	{
		base.SetMaxHealth_Impl(i_MaxHealth, i_bResetHealth);
		m_OverwriteMaxHealth = true;
	}

	/// <summary>
	/// After the base mesh swap, it optionally puts a replacement texture on matching materials. If
	/// any of the three skin settings is empty, no swap happens and the call still succeeds. A
	/// failed texture load returns false even though the mesh was already replaced.
	/// </summary>
	public override bool ReplaceMesh(GameObject i_Prefab)
	{
		if(!base.ReplaceMesh(i_Prefab))return false;

		var matName = this.CharacterDef.ModelSkinReplaceMaterialName;
		var texName = this.CharacterDef.ModelSkinReplaceTextureName;
		var resPath = this.CharacterDef.ModelSkinReplaceResPath;

		if(string.IsNullOrEmpty(resPath))return true;
		if(string.IsNullOrEmpty(matName))return true;
		if(string.IsNullOrEmpty(texName))return true;

		var newTexture = CResourceManager.Instance.Load<Texture2D>(resPath);
		if(newTexture==null)return false;

		var renderElems = this.GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach(var renderElem in renderElems){
			for(int i=0;i<renderElem.materials.Length;++i){
				var curName = renderElem.materials[i].name;
				// Prefix matching is used because Unity gives instanced materials names with an "
				// (Instance)" suffix.
				if(curName.StartsWith(matName)){
					renderElem.materials[i].SetTexture(texName,newTexture);
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Fields are reset before base.Awake so that anything base.Awake sets is not overwritten
	/// afterwards; the warning reports when no definition ends up set.
	/// </summary>
	protected override void Awake()
	{
		m_CharacterDef = null;
		m_Level = 0;
		m_OverwriteMaxHealth = false;

		base.Awake();

		if(m_CharacterDef==null){
			Debug.LogWarning("CharacterDef is null. : "+this.name);
		}
	}

	/// <summary>
	/// Converts the world position to a grid cell. It returns Invalid when there is no grid, or
	/// when the cell is off the field and i_bEnableOutOfField is false. With true, off-field
	/// coordinates are returned as computed.
	/// </summary>
	public SIVectorXYZ GetBattleFieldGridLocationYXZ( bool i_bEnableOutOfField )
	{
		var grid = this.BattleFieldGrid;
		if(grid==null)return SIVectorXYZ.Invalid;

		SIVectorXYZ retLocation;
		grid.PositionToGridLocation(this.transform.position,CFieldGrid.ECoordSpace.World,out retLocation);

		if( !i_bEnableOutOfField && !grid.IsValidGridLocation((SIVectorXZ)retLocation) ){
			retLocation = SIVectorXYZ.Invalid;
		}

		return retLocation;
	}

	/// <summary>
	/// Returns the first match in FieldObjects order, not the closest one. With i_bCoverable,
	/// objects without cover points are skipped.
	/// </summary>
	public CFieldObject GetNearestFieldObject( SIVectorXZ i_XZ, bool i_bCoverable )
	{
		var gameInfo = this.GameInfoBase;
		if(gameInfo==null)return null;
		foreach(var fieldObj in gameInfo.FieldObjects){
			if(!fieldObj.IsNearestLocation(i_XZ))continue;
			if(i_bCoverable && fieldObj.CoverPointCount==0)continue;
			return fieldObj;
		}
		return null;
	}

	/// <summary>
	/// Accepts a pawn only if it is alive, is not a field object (headquarters units excepted), and
	/// stands on a cell that i_FieldObj counts as its nearest location. Otherwise it returns null.
	/// </summary>
	public APawn CheckIsAimTargetPawn(CFieldObject i_FieldObj,APawn i_Pawn)
	{
		var grid = this.BattleFieldGrid;
		if(grid==null)return null;
		if(i_FieldObj==null)return null;
		if(i_Pawn==null)return null;
		if(i_Pawn.AliveState!=EAliveState.Alive)return null;
		if( !(i_Pawn is CHeadquartersUnit) && i_Pawn is CFieldObject ) return null;
		SIVectorXZ pawnXZ;
		if( !grid.PositionToGridLocation(i_Pawn.transform.position,CFieldGrid.ECoordSpace.World,out pawnXZ) ) return null;
		if( !i_FieldObj.IsNearestLocation(pawnXZ) ) return null;
		return i_Pawn;
	}

	/// <summary>
	/// Searches scene objects in priority groups and returns the first pawn that
	/// CheckIsAimTargetPawn accepts. Team 0 checks team 1, then -1; team 1 checks 0, then -1; any
	/// other team checks 0, then 1. The optional third group is 0, 1 or -1 respectively. Example: a
	/// team 1 pawn with friends enabled scans teams 0, -1 and 1 in that order.
	/// </summary>
	public APawn FindAimTargetPawn(CFieldObject i_FieldObj,bool i_bEnableFriend)
	{
		var gameInfo = this.GameInfoBase;
		if(gameInfo==null)return null;
		if(i_FieldObj==null)return null;

		// -9999 marks an unused group. Both enemy groups are always assigned, so only the friend
		// group can be skipped, when i_bEnableFriend is false.
		int teamIdEnemy1 = -9999;
		int teamIdEnemy2 = -9999;
		int teamIdFriend = -9999;
		if( this.TeamId == 0 ){
			teamIdEnemy1 = 1;
			teamIdEnemy2 = -1;
			if(i_bEnableFriend) teamIdFriend = 0;
		}else if( this.TeamId == 1 ){
			teamIdEnemy1 = 0;
			teamIdEnemy2 = -1;
			if(i_bEnableFriend) teamIdFriend = 1;
		}else{
			teamIdEnemy1 = 0;
			teamIdEnemy2 = 1;
			if(i_bEnableFriend) teamIdFriend = -1;
		}

		if(teamIdEnemy1!=-9999)
		foreach(var sceneObj in gameInfo.SceneObjects){
			var pawn = sceneObj as APawn;
			if(CObjectExtension.IsNull(pawn))continue;
			// Membership is decided by gameInfo.IsSameTeam rather than plain equality of ids.
			if(!gameInfo.IsSameTeam(teamIdEnemy1,pawn.TeamId))continue;
			pawn = this.CheckIsAimTargetPawn(i_FieldObj,pawn);
			if(pawn!=null) return pawn;
		}
		if(teamIdEnemy2!=-9999)
		foreach(var sceneObj in gameInfo.SceneObjects){
			var pawn = sceneObj as APawn;
			if(CObjectExtension.IsNull(pawn))continue;
			if(!gameInfo.IsSameTeam(teamIdEnemy2,pawn.TeamId))continue;
			pawn = this.CheckIsAimTargetPawn(i_FieldObj,pawn);
			if(pawn!=null) return pawn;
		}
		if(teamIdFriend!=-9999)
		foreach(var sceneObj in gameInfo.SceneObjects){
			var pawn = sceneObj as APawn;
			if(CObjectExtension.IsNull(pawn))continue;
			if(!gameInfo.IsSameTeam(teamIdFriend,pawn.TeamId))continue;
			pawn = this.CheckIsAimTargetPawn(i_FieldObj,pawn);
			if(pawn!=null) return pawn;
		}
		return null;
	}

	/// <summary>
	/// Allocates a fresh node array the size of the grid on each call. Cells whose height is at or
	/// above i_BlockingHeight become walls. It returns null when there is no grid, an endpoint is
	/// invalid, the goal cell is a wall, or the search finds nothing.
	/// </summary>
	public List<TALLERIAPathNode> CreatePathMoveNodeList(SIVectorXZ i_StartXZ, SIVectorXZ i_EndXZ, float i_BlockingHeight)
	{
		var grid = this.BattleFieldGrid;
		if(grid==null)return null;
		if(i_StartXZ.IsInvalid)return null;
		if(i_EndXZ.IsInvalid)return null;

		TALLERIAPathNode[,] path;
		int gridXCount = grid.GridXCount;
		int gridZCount = grid.GridZCount;
		path = new TALLERIAPathNode[gridXCount, gridZCount];

		SFieldGridElement gridElem;
		grid.GetGridElement(i_EndXZ,out gridElem);
		// The goal cell is tested before the grid is built, so a blocked goal costs no search.
		if(gridElem.height >= i_BlockingHeight){
			return null;
		}

		// z is the outer loop; the inner loop resets x to 0 on each row, so every cell from (0,0)
		// to (GridXCount-1, GridZCount-1) is visited once.
		for(SIVectorXZ gridXZ=default(SIVectorXZ); gridXZ.z<gridZCount; ++gridXZ.z ) {
			for(gridXZ.x=0;gridXZ.x<gridXCount;++gridXZ.x){
				path[gridXZ.x,gridXZ.z] = new TALLERIAPathNode(){
					IsWall = false,
					X = gridXZ.x, Z = gridXZ.z
				};
			
				grid.GetGridElement(gridXZ,out gridElem);
				if( gridElem.height >= i_BlockingHeight ){
					path[gridXZ.x,gridXZ.z].IsWall = true;
				}
			}
		}

		var astar = new SpatialAStar<TALLERIAPathNode, object>(path);
		var searchResult = astar.Search(i_StartXZ,i_EndXZ,null);
		var resultNodes = (searchResult==null) ? null : searchResult.ToList();
		if(resultNodes==null || resultNodes.Count==0) {
			return null;
		}
		return resultNodes;
	}

	/// <summary>
	/// World-position overload: returns null if either point does not map to a grid cell.
	/// </summary>
	public List<TALLERIAPathNode> CreatePathMoveNodeList(Vector3 i_vStart, Vector3 i_vEnd, float i_BlockingHeight)
	{
		var grid = this.BattleFieldGrid;
		if(grid==null)return null;
		SIVectorXZ startXZ;
		if(!grid.PositionToGridLocation(i_vStart,CFieldGrid.ECoordSpace.World,out startXZ))return null;
		SIVectorXZ endXZ;
		if(!grid.PositionToGridLocation(i_vEnd,CFieldGrid.ECoordSpace.World,out endXZ))return null;
		return this.CreatePathMoveNodeList(startXZ,endXZ,i_BlockingHeight);
	}

	/// <summary>
	/// Consumes nodes from the head of io_PathList and outputs the farthest node centre reachable
	/// in a straight line. It returns false only when there is no grid or the list is null or
	/// empty; in that case o_vPos is zero.
	/// </summary>
	public bool GetNextPathMovePosition(List<TALLERIAPathNode> io_PathList, out Vector3 o_vPos)
	{
		var grid = this.BattleFieldGrid;
		if(grid==null || io_PathList==null || io_PathList.Count==0){
			o_vPos = Vector3.zero;
			return false;
		}
		
		var rayOrigin = this.transform.position;
		Ray ray = default(Ray);
		RaycastHit hit;
		int layerMask = GameDef.LayerMask_FieldObject;
		//通過できる空間はすでにパス探索で決定しているつもりなので、中心は直線移動して良い。

		const float ValidWorldY = 0.3f;
		
		bool bHit;
		bool bRetryCheck = false;
		var curPos = this.transform.position;

		// The head is dropped only if another node remains, so a one-node list still yields a
		// target.
		if(io_PathList.Count>=2){
			//先頭がいま移動しているグリッドならスキップ。
			var firstNode = io_PathList.First();
			var firstXZ = new SIVectorXZ(firstNode.X,firstNode.Z);
			var currXZ = this.GetBattleFieldGridLocationYXZ(true);
			var currSemanticXZ = new SIVectorXZ(currXZ.x,currXZ.z);
			if(firstXZ == currSemanticXZ) io_PathList.RemoveAt(0);
		}

		do{
			//先頭を選択
			var curNode = io_PathList.First();
			//移動先を計算
			grid.GetGridLocationCenter(new SIVectorXZ(curNode.X,curNode.Z),CFieldGrid.ECoordSpace.World,out o_vPos);

			//現在地-次の移動先へレイを飛ばして障害物を判定。障害物の高さは入っていないので、ゲーム毎にこのメソッドは作る

			if(io_PathList.Count<=1 && false==bRetryCheck){
				io_PathList.RemoveAt(0);
				break;
			}

			// The ray always starts at the pawn's own position, not at curPos, so each later node
			// is tested for a direct line from the pawn.
			ray.origin = new Vector3(rayOrigin.x,ValidWorldY,rayOrigin.z);
			var dir = new Vector3(o_vPos.x,ValidWorldY,o_vPos.z)-new Vector3(rayOrigin.x,ValidWorldY,rayOrigin.z);
			
			ray.direction = dir.normalized;
			bHit = Physics.Raycast(ray, out hit, dir.magnitude, layerMask);

			// Trace with [A,B,C]: A is clear, so curPos becomes A and A is removed. B is blocked,
			// so the output reverts to A and B stays at the head. If the very first node is
			// blocked, it is removed and its centre is still returned. If every node is clear, the
			// list empties and the last centre is returned.
			if(bHit){
				//移動不能！1つ戻って終了。
				if(bRetryCheck){
					o_vPos = curPos;
					break;
				}else{
					io_PathList.RemoveAt(0);
					break;
				}
			}else{
				curPos = o_vPos;
				io_PathList.RemoveAt(0);
				bRetryCheck = true;
			}
		}while( false==bHit && io_PathList.Count>0);

		return true;
	}

	/// <summary>
	/// Reads the gap attributes of the cell's four edges. Low cover takes precedence over high
	/// cover. o_vCoverVec is the grid axis, among the edges carrying the chosen attribute, that
	/// best matches i_vForward. With no cover, it returns None and a zero vector.
	/// </summary>
	public ECoverState CheckCoverState(Vector3 i_vPos,Vector3 i_vForward, out SIVectorXZ o_XZ, out Vector3 o_vCoverVec)
	{
		var grid = this.BattleFieldGrid;
		if(grid==null){
			o_XZ = SIVectorXZ.Invalid;
			o_vCoverVec = Vector3.zero;
			return ECoverState.None;
		}
		//自身のグリッド位置
		if(!grid.PositionToGridLocation(i_vPos,CFieldGrid.ECoordSpace.World,out o_XZ)){
			o_XZ = SIVectorXZ.Invalid;
			o_vCoverVec = Vector3.zero;
			return ECoverState.None;
		}
		var elem = grid[o_XZ];
		var elemR = grid[o_XZ+SIVectorXZ.Right];
		var elemL = grid[o_XZ+SIVectorXZ.Left];
		var elemF = grid[o_XZ+SIVectorXZ.Forward];
		var elemB = grid[o_XZ+SIVectorXZ.Back];
		//4辺の確認
		var atrPX = SFieldGridElement.CheckGapAttr(ref elem,ref elemR, EGridAxisDir.PX);
		var atrMX = SFieldGridElement.CheckGapAttr(ref elem,ref elemL, EGridAxisDir.MX);
		var atrPZ = SFieldGridElement.CheckGapAttr(ref elem,ref elemF, EGridAxisDir.PZ);
		var atrMZ = SFieldGridElement.CheckGapAttr(ref elem,ref elemB, EGridAxisDir.MZ);
		var atrAll = atrPX|atrMX|atrPZ|atrMZ;

		var gapAttr = (SFieldGridElement.EGapAttr)0;
		var coverState = ECoverState.None;
		if( atrAll.HasFlag(SFieldGridElement.EGapAttr.CoverLow) ) {
			gapAttr = SFieldGridElement.EGapAttr.CoverLow;
			coverState=ECoverState.CrouchingCover;
		}else if( atrAll.HasFlag(SFieldGridElement.EGapAttr.CoverHigh) ) {
			gapAttr = SFieldGridElement.EGapAttr.CoverHigh;
			coverState=ECoverState.StandingCover;
		}else{
			o_vCoverVec=Vector3.zero;
			return ECoverState.None;
		}

		var inputDir = i_vForward;
		var dirPZ = grid.AlignToGridAxis(Vector3.forward,CFieldGrid.ECoordSpace.World);
		var dirPX = grid.AlignToGridAxis(Vector3.right,CFieldGrid.ECoordSpace.World);
		// Starting at -1 with <= means any qualifying edge is accepted, even one directly behind.
		// Ties go to the later edge in the order +X, -X, +Z, -Z. Example on an axis-aligned grid:
		// forward (0,0,1) with cover on +X and +Z gives dots 0 and 1, so +Z is chosen.
		var maxDot = -1.0f;
		var maxVec = Vector3.zero;
		if( atrPX.HasFlag(gapAttr) ) {
			var dot = Vector3.Dot(inputDir,dirPX);
			if(maxDot<=dot){
				maxDot=dot;
				maxVec=dirPX;
			}
		}
		if( atrMX.HasFlag(gapAttr) ) {
			var dot = Vector3.Dot(inputDir,-dirPX);
			if(maxDot<=dot){
				maxDot=dot;
				maxVec=-dirPX;
			}
		}
		if( atrPZ.HasFlag(gapAttr) ) {
			var dot = Vector3.Dot(inputDir,dirPZ);
			if(maxDot<=dot){
				maxDot=dot;
				maxVec=dirPZ;
			}
		}
		if( atrMZ.HasFlag(gapAttr) ) {
			var dot = Vector3.Dot(inputDir,-dirPZ);
			if(maxDot<=dot){
				maxDot=dot;
				maxVec=-dirPZ;
			}
		}
		o_vCoverVec = maxVec;
		return coverState;
	}

	public ECoverState CheckCoverState(Vector3 i_vPos,Vector3 i_vForward)
	{
		SIVectorXZ cell;
		Vector3 vCoverVec;
		return this.CheckCoverState(i_vPos,i_vForward,out cell,out vCoverVec);
	}

	/// <summary>
	/// Cross(up, coverVec) is the cover direction turned 90 degrees clockwise seen from above. For
	/// cover (0,0,1) that gives (1,0,0), so a pawn facing +X gets Right. A zero dot also counts as
	/// Right.
	/// </summary>
	public static ECoverDir CheckCoverDir(Vector3 i_vCoverVec, Vector3 i_vCharaDir)
	{
		var rot = Vector3.Cross(Vector3.up,i_vCoverVec);
		var dot = Vector3.Dot(i_vCharaDir,rot);
		if( 0.0f<=dot ) return ECoverDir.Right;
		return ECoverDir.Left;
	}

	public ECoverDir CheckCoverDir(Vector3 i_vCoverVec)
	{
		return CBattleFieldPawn.CheckCoverDir(i_vCoverVec,this.transform.forward);
	}

	/// <summary>
	/// The side offset is the cover vector rotated 90 degrees about up; for cover +Z it is +X. Left
	/// tests the cell at minus the offset and right tests the cell at plus the offset. A side is
	/// open when that neighbour can be entered from the cell and its own edge toward the cover
	/// carries a cover attribute.
	/// </summary>
	public void CheckCanCoverMove(SIVectorXZ i_XZ, Vector3 i_vCoverVec, out bool o_bCanMoveL,out bool o_bCanMoveR)
	{
		var grid = this.BattleFieldGrid;
		if(grid==null){
			o_bCanMoveL=false;
			o_bCanMoveR=false;
			return;
		}
		var toCoverNormalized = (SIVectorXZ)grid.VectorToGridLocationOffset(i_vCoverVec,CFieldGrid.ECoordSpace.World);
		var toSideNrmalized = 
			(SIVectorXZ)grid.VectorToGridLocationOffset(Quaternion.AngleAxis(90.0f,Vector3.up)*i_vCoverVec,CFieldGrid.ECoordSpace.World);
		var coverAxis = CFieldGrid.IVectorXZToGridAxisDir(toCoverNormalized);
		//自身のグリッド位置
		var elem = grid[i_XZ];
		var elemR = grid[i_XZ-toSideNrmalized];
		var elemL = grid[i_XZ+toSideNrmalized];
		//左右が遮蔽物かをチェック
		o_bCanMoveL = false;
		if( SFieldGridElement.CheckMovable(ref elem,ref elemR) ) {
			var elem2R = grid[i_XZ-toSideNrmalized+toCoverNormalized];
			var gapAttrR = SFieldGridElement.CheckGapAttr(ref elemR,ref elem2R, coverAxis);
			if( SFieldGridElement.CheckCoverAttr(gapAttrR) ) {
				o_bCanMoveL = true;
			}
		}
		o_bCanMoveR = false;
		if( SFieldGridElement.CheckMovable(ref elem,ref elemL) ) {
			var elem2L = grid[i_XZ+toSideNrmalized+toCoverNormalized];
			var gapAttrL = SFieldGridElement.CheckGapAttr(ref elemL,ref elem2L, coverAxis);
			if( SFieldGridElement.CheckCoverAttr(gapAttrL) ) {
				o_bCanMoveR = true;
			}
		}
	}

	/// <summary>
	/// Checks three cells in a line along the cover vector: the start cell, the cover cell and the
	/// landing cell two steps away. All three must be enabled, start and landing must be level, and
	/// the cover must rise above the start by more than 0 and at most GridSize.y. The landing cell
	/// must also not be roped off. Example: GridSize.y 1 with a 0.8 rise passes, while 1.5 fails.
	/// On success the cover vector is reversed for the landing side.
	/// </summary>
	public bool CheckCanCoverClimbOver(SIVectorXZ i_XZ, Vector3 i_vCoverVec,
										out SIVectorXZ o_NextXZ, out Vector3 o_vNextCoverVec )
	{
		var grid = this.BattleFieldGrid;
		if(grid==null){
			o_NextXZ=SIVectorXZ.Invalid;
			o_vNextCoverVec=Vector3.zero;
			return false;
		}
		var toCoverNormalized = (SIVectorXZ)grid.VectorToGridLocationOffset(i_vCoverVec,CFieldGrid.ECoordSpace.World);
		var candidateXZ = i_XZ+(toCoverNormalized*2);

		var elemS = grid[i_XZ];
		var elemC = grid[i_XZ+toCoverNormalized];
		var elemT = grid[candidateXZ];

		if( elemS.Enable && elemC.Enable && elemT.Enable
			&& elemS.height == elemT.height
		)
		{
			var height = elemC.height - elemS.height;
			if(0.0f < height){
				if( height <= grid.GridSize.y ){
					if(this.GameInfoBase!=null && this.GameInfoBase.IsRopedOffLocation(candidateXZ) ){
						o_NextXZ = SIVectorXZ.Invalid;
						o_vNextCoverVec = Vector3.zero;
						return false;
					}
					o_NextXZ = candidateXZ;
					o_vNextCoverVec = -i_vCoverVec;
					return true;
				}
			}
		}
		o_NextXZ = SIVectorXZ.Invalid;
		o_vNextCoverVec = Vector3.zero;
		return false;
	}

	/// <summary>
	/// Chooses which of the four cover point team ids (0 to 3) of the next object to use. Ids 0 and
	/// 1 are compared by z, and ids 2 and 3 by x, against each id's index-0 cover location. The
	/// axis with the larger offset wins, and z wins ties. With no offset, it returns the first id
	/// that has locations, or else the current id. Example: z=2 against an id-0 z of 5 with
	/// locations gives moveZ=-3, which returns 0 when moveX is 0.
	/// </summary>
	public static int CheckNextCoverPointTeamId(SIVectorXZ i_CurrXZ,int i_CurrCoverPointTeamId, CFieldObject i_NextFieldObj)
	{
		if(i_NextFieldObj==null)return i_CurrCoverPointTeamId;
		var coverCountFieldCenterPX = i_NextFieldObj.GetCoverLocationCount(0);
		var coverCountFieldCenterPZ = i_NextFieldObj.GetCoverLocationCount(1);
		var coverCountFieldCenterMX = i_NextFieldObj.GetCoverLocationCount(2);
		var coverCountFieldCenterMZ = i_NextFieldObj.GetCoverLocationCount(3);

		int coverLocationZPX = i_NextFieldObj.GetIndexedCoverLocation(0,0).z;
		int coverLocationZMZ = i_NextFieldObj.GetIndexedCoverLocation(0,1).z;
		int coverLocationXMX = i_NextFieldObj.GetIndexedCoverLocation(0,2).x;
		int coverLocationXPX = i_NextFieldObj.GetIndexedCoverLocation(0,3).x;
		int moveZ=0;
		int moveX=0;
		if(i_CurrXZ.z <= coverLocationZPX && 0<coverCountFieldCenterPX){
			moveZ = i_CurrXZ.z-coverLocationZPX;
		}else if(coverLocationZMZ <= i_CurrXZ.z && 0<coverCountFieldCenterPZ){
			moveZ = i_CurrXZ.z-coverLocationZMZ;
		}
		if(i_CurrXZ.x <= coverLocationXMX && 0<coverCountFieldCenterMX){
			moveX = i_CurrXZ.x-coverLocationXMX;
		}else if(coverLocationXPX <= i_CurrXZ.x && 0<coverCountFieldCenterMZ){
			moveX = i_CurrXZ.x-coverLocationXPX;
		}
		if(moveX==0 && moveZ==0){
			if(0<coverCountFieldCenterPX) return 0;
			if(0<coverCountFieldCenterPZ) return 1;
			if(0<coverCountFieldCenterMX) return 2;
			if(0<coverCountFieldCenterMZ) return 3;
			return i_CurrCoverPointTeamId;
		}
		if(Mathf.Abs(moveZ)>=Mathf.Abs(moveX)){
			return (moveZ<0)?0:1;
		}
		return (0<=moveX)?3:2;
	}

	/// <summary>
	/// Scans every field object from the centre of the start cell. It keeps objects within 45
	/// degrees of i_vFindDir that are not ahead along i_vForward and do not own the start cell. For
	/// each, it picks a cover cell and keeps the one with the smallest squared distance. On success
	/// it outputs that cell, its centre and its team id.
	/// </summary>
	public bool FindNeighborhoodCoverPoint(bool i_bSameCoverPointTeamId, SIVectorXZ i_XZ, Vector3 i_vForward, Vector3 i_vFindDir, int i_CoverPointIndex, bool i_CoverPointIndexForce, int i_CoverPointTeamId, out CBattleFieldLocation o_Location)
	{
		var gameInfo = this.GameInfoBase;
		var grid = this.BattleFieldGrid; 
		if(gameInfo==null || grid==null || grid.IsValidGridLocation(i_XZ)==false){ 
			o_Location=null;
			return false;
		}
		var startPos=Vector3.zero;
		grid.GetGridLocationCenter(i_XZ,CFieldGrid.ECoordSpace.World,out startPos);
		float minSqrDist = float.MaxValue;
		var retPos=Vector3.zero;
		var retXZ=SIVectorXZ.Invalid;
		int retCoverPointTeamId = -1;
		foreach(var fieldObj in gameInfo.FieldObjects){
			var currentVec = Vector3.Normalize(fieldObj.GetCenterPosition(true)-startPos);
			// The angle is only meaningful when i_vFindDir is unit length, since currentVec is
			// normalized but i_vFindDir is not.
			float angle = Mathf.Acos(Vector3.Dot(i_vFindDir,currentVec)) * Mathf.Rad2Deg;
			if(45.0f <= angle) continue;	//特定方向のオブジェクトしか選択しない
			//特定方向のコバーが選択される
			if( i_vForward!=Vector3.zero
				&& 0.0f<Vector3.Dot(i_vForward,currentVec) ) continue;
			if( fieldObj.IsNearestLocation(i_XZ) ) continue;
			int coverPointTeamId;
			if(i_bSameCoverPointTeamId){
				coverPointTeamId=i_CoverPointTeamId;
			}else{
				coverPointTeamId=CBattleFieldPawn.CheckNextCoverPointTeamId(i_XZ,i_CoverPointTeamId,fieldObj);
			}

			var gridXZ=SIVectorXZ.Invalid;
			// Three modes: a negative index asks for any empty cover location. Force takes exactly
			// the indexed location, dropping it only if it is roped off, and does not check
			// occupancy. Otherwise the index is passed to FindEmptyCoverLocation.
			if(i_CoverPointIndex<0){
				gridXZ = gameInfo.FindEmptyCoverLocation(fieldObj,coverPointTeamId,-1);
			}else if(i_CoverPointIndexForce){
				gridXZ = fieldObj.GetIndexedCoverLocation(i_CoverPointIndex,coverPointTeamId);
				if(gameInfo.IsRopedOffLocation(gridXZ)){
					gridXZ = SIVectorXZ.Invalid;
				}
			}else{
				gridXZ = gameInfo.FindEmptyCoverLocation(fieldObj,coverPointTeamId,i_CoverPointIndex);
			}
			if(gridXZ.IsInvalid) continue;
			var currPos = Vector3.zero;
			gameInfo.FieldGrid.GetGridLocationCenter(gridXZ,CFieldGrid.ECoordSpace.World,out currPos);
			float sqrDist = (currPos-startPos).sqrMagnitude;
			// The comparison is strict, so on equal distances the object found earlier is kept.
			if(minSqrDist<=sqrDist)continue;
			minSqrDist=sqrDist;
			retPos=currPos;
			retXZ=gridXZ;
			retCoverPointTeamId=coverPointTeamId;
		}
		if( retXZ.IsInvalid ) {
			o_Location=null;
			return false;
		}
		o_Location = new CBattleFieldLocation();
		o_Location.gridXZ=retXZ;
		o_Location.vPos=retPos;
		o_Location.teamId=retCoverPointTeamId;
		return true;
	}

	/// <summary>
	/// On failure it returns false with the current transform. On success the position is the cell
	/// centre, and the rotation looks along the cover vector, then turns 90 degrees toward the
	/// given side. Example: cover (0,0,1) with Right gives a pawn facing +X, side-on to the cover.
	/// </summary>
	public bool CalcCoveringTransform(SIVectorXZ i_XZ,Vector3 i_vCoverVec, ECoverDir i_eDir, out Vector3 o_vPos, out Quaternion o_qRot)
	{
		var grid = this.BattleFieldGrid;
		if(grid==null
			||false==grid.IsValidGridLocation(i_XZ)
			||i_eDir==ECoverDir.Neutral
			||i_vCoverVec==Vector3.zero)
		{
			o_vPos = this.transform.position;
			o_qRot = this.transform.rotation;
			return false;
		}

		grid.GetGridLocationCenter(i_XZ,CFieldGrid.ECoordSpace.World,out o_vPos);
		if( i_eDir == ECoverDir.Left ) {
			o_qRot = Quaternion.LookRotation(i_vCoverVec) * Quaternion.AngleAxis(-90.0f,Vector3.up);
		}else{
			o_qRot = Quaternion.LookRotation(i_vCoverVec) * Quaternion.AngleAxis(90.0f,Vector3.up);
		}
		return true;
	}
	/// <summary>
	/// Left maps to -1 and Right to +1; Neutral and any other value map to 0.
	/// </summary>
	public static float CoverDirToMoveDirX(ECoverDir i_eDir)
	{
		switch(i_eDir){
		case ECoverDir.Left:
			return -1.0f;
		case ECoverDir.Neutral:
			break;
		case ECoverDir.Right:
			return 1.0f;
		}
		return 0.0f;
	}
}
