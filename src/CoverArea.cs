/*
 * Turns a serialized list of grid offsets into CoverPoint objects placed around a field object,
 * and answers queries about who occupies them. initCoverAreaData must run before any other query,
 * because it creates the point and player lists and adds a trigger BoxCollider sized to the field
 * object's grid area. Each CoverPoint keeps a back reference to its CoverArea, so CoverPoint
 * lookups such as getOppositeOpoint and getClosestPoint call back into the area. CoverPointLink
 * entries group point indices into cycles, and getLinkedPoint walks those cycles to find a partner
 * point.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class CoverArea : MonoBehaviour{

    [SerializeField]
    CFieldObject fieldObject;
    public CFieldObject fieldObj
    {
        get{
            return fieldObject;
        }
        set{
            fieldObject = value;
        }
    }

    /// <summary>
    /// Offsets are in the object's local axes; initCoverAreaData rotates and scales them into grid
    /// cells.
    /// </summary>
    [SerializeField]
	private List<SIVectorXZ> coverPointRelativePosition = new List<SIVectorXZ>();

    /// <summary>
    /// isFull compares this against the integer count of occupied points, so the default 0.5 makes
    /// the area full as soon as one point is taken.
    /// </summary>
    [SerializeField]
    private float maxPlayerNumbers = 0.5f;

    /// <summary>
    /// Each entry lists indices into coverPointList that form a cycle for getLinkedPoint.
    /// </summary>
    [SerializeField]
    private List<CoverPointLink> coverPointLinkList = new List<CoverPointLink>();

    public List<CoverPoint> coverPointList
    {
        get;
        private set;
    }

    public SIVectorXZ position
    {
        get;
        private set;
    }

    public List<CPlayerPawn> usingPlayer
    {
        get;
        private set;
    }

    public Transform trans
    {
        get;
        private set;
    }

	public void Start()
	{
		trans = transform;
	}

    public void initCoverAreaData()
    {
        // trans is set here as well as in Start, so this method works even if it runs before Unity
        // calls Start.
        trans = transform;

        // The (int) cast truncates toward zero, so x = 3.7 gives 3 and x = -3.7 gives -3.
        position = new SIVectorXZ((int)trans.position.x,(int)trans.position.z);
        coverPointList = new List<CoverPoint>();
        usingPlayer = new List<CPlayerPawn> ();
        
        // Each call adds another BoxCollider. A center of (AreaSize - 1) / 2 puts a 3-wide area's
        // box at local x = 1, spanning -0.5 to 2.5, so cells 0 to 2 are covered around their
        // centres.
        BoxCollider coverArea = gameObject.AddComponent<BoxCollider>();
        coverArea.center = new Vector3( ( fieldObject.FieldGrid.AreaSize.x - 1 )/ 2f, 0, ( fieldObject.FieldGrid.AreaSize.z  - 1 ) / 2f); 
        coverArea.size = new Vector3( fieldObject.FieldGrid.AreaSize.x, 0.2f, fieldObject.FieldGrid.AreaSize.z);
        coverArea.isTrigger = true;

        for( int i = 0; i < coverPointRelativePosition.Count; i++ ){
            
            // TransformVector applies rotation and scale but not translation. With a 90 degree Y
            // rotation and unit scale, offset (1, 0) becomes (0, -1) after rounding, and that is
            // added to position.
            Vector3 relativeVec = trans.TransformVector( new Vector3( coverPointRelativePosition[i].x ,0, coverPointRelativePosition[i].z ) );
            SIVectorXZ coverPoint = position + new SIVectorXZ( Mathf.RoundToInt( relativeVec.x ), Mathf.RoundToInt( relativeVec.z ) ) ;

            CoverPoint point = new CoverPoint( coverPoint );
            point.setParent( this );
            coverPointList.Add( point);

        }
    }

    public bool isFull()
    {
        int i = 0;
        for( int n = 0; n < coverPointList.Count; n++ ){
            i += ( coverPointList[n].isUsing() )? 1 : 0;
        }

        return ( maxPlayerNumbers <= i );
    }

    public float MaxPlayerNumber{
        get{
            return maxPlayerNumbers;
        }
    }

    /// <summary>
    /// Counts occupied points whose occupant is on pawn's team or is an enemy with IsDiscovery set;
    /// these are the two cases for which hasDiscoveryEnemy returns true.
    /// </summary>
    public int NowPlayerCount( CPlayerPawn pawn ){
        int num = 0;
        for( int i = 0; i < coverPointList.Count; i++ ){
            num += ( coverPointList[i].hasDiscoveryEnemy( pawn ) )? 1 : 0;
        }
        return num;
    }

	/// <summary>
	/// Each of the supply box checks looks up CSupplyBoxUnit on this GameObject on every call.
	/// Without one, the enemy and friend checks return false.
	/// </summary>
	public bool isEnemySupplyBox( CPlayerPawn pawn ){
		CSupplyBoxUnit supplyBox = gameObject.GetComponent<CSupplyBoxUnit >();
		return ( supplyBox != null  && supplyBox.TeamId != pawn.TeamId );
	}

	public bool IsSupplyBox(  ){
		CSupplyBoxUnit supplyBox = gameObject.GetComponent<CSupplyBoxUnit >();
		return ( supplyBox != null );
	}

	public bool isFriendActiveFriendBox( CPlayerPawn pawn ){
		CSupplyBoxUnit supplyBox = gameObject.GetComponent<CSupplyBoxUnit >();
		return ( supplyBox != null  && supplyBox.TeamId == pawn.TeamId && supplyBox.IsActive );
	}

    /// <summary>
    /// All three overloads measure from position, the truncated grid coordinate, rather than from
    /// trans.position.
    /// </summary>
    public float getDistance( CPlayerPawn pawn ){
        return ( position - pawn.trans.position ).magnitude;
    }
    public float getDistance( Vector3 vec ){
        return ( position - vec ).magnitude;
    }

    public float getDistance( Transform trans ){
        return ( position - trans.position ).magnitude;
    }

    public List<CPlayerPawn> getPlayerInCoverArea()
    {
        List<CPlayerPawn> usedPlayer = new List<CPlayerPawn>();
        for( int i = 0; i < coverPointList.Count; i++ )
        {
            if( !coverPointList[i].isUsing() )
            {
                continue;
            }
            usedPlayer.Add( coverPointList[i].playerPawn );
        }
        return usedPlayer;
    }

    /// <summary>
    /// Returns true on the first occupied point whose occupant is on another team and has
    /// IsDiscovery set; undiscovered enemies do not count.
    /// </summary>
    public bool hasEnemy( CPlayerPawn pawn ){
        for( int i = 0; i < coverPointList.Count; i++ )
        {
            CPlayerPawn usedPlayer = coverPointList[i].playerPawn;
            if( !coverPointList[i].isUsing() )
            {
                continue;
            }
            if( pawn.TeamId == usedPlayer.TeamId || !usedPlayer.IsDiscovery ){
                continue;
            }
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// CoverPoint defines only an Equals(CoverPoint) overload and no Equals(object) override, so
    /// Contains here and IndexOf in getLinkedPoint match by reference, not by grid coordinates.
    /// </summary>
    public bool hasCoverPoint( CoverPoint point ){
        return coverPointList.Contains( point );
    }

    /// <summary>
    /// Uses only the first link whose indexList holds the point's index. If that partner is
    /// occupied, the result is null even when another link could supply one.
    /// </summary>
    public CoverPoint getLinkedPoint( CoverPoint point ){
        if(!coverPointList.Contains( point ))
        {
            return null;
        }
        int index = coverPointList.IndexOf( point );
        CoverPoint linkedPoint = null;
        for( int i = 0; i < coverPointLinkList.Count; i++ ){
            if( !coverPointLinkList[i].indexList.Contains( index ) ){
                continue;
            }
            // index is reused for the partner's position in coverPointList; for example, a link
            // [0, 2, 5] maps 5 back to 0.
            index = coverPointLinkList[i].getLinkedIndex( index );
            CoverPoint link = coverPointList[index];
            linkedPoint = (!link.isUsing())? link : null;
            break;
        }
        return linkedPoint;
    }
    
    /// <summary>
    /// Picks the nearest point by world distance, then returns null if that nearest point is
    /// occupied instead of falling back to the next nearest.
    /// </summary>
    public CoverPoint getClosestPoint( Vector3 point ){
        float dis = float.MaxValue;
        CoverPoint result = null;
        Vector3 worldPosition = point;
        for( int i = 0; i < coverPointList.Count; i++ )
        {
            float t_dis = Vector3.Distance( worldPosition, coverPointList[i].gridPoint.getWorldPosition() );
            if( t_dis < dis )
            {
                result = coverPointList[i];
                dis = t_dis;
            }
        }
        if( result != null && result.isUsing() )
        {
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Skips points on the same grid cell as point, using the coordinate-based Equals, and returns
    /// the nearest remaining point whether it is occupied or not. A single-point area yields null.
    /// </summary>
    public CoverPoint getClosestPoint( CoverPoint point ){
        float dis = float.MaxValue;
        CoverPoint result = null;
        Vector3 worldPosition = point.gridPoint.getWorldPosition();
        for( int i = 0; i < coverPointList.Count; i++ )
        {
            if( coverPointList[i].Equals( point ))
            {
                continue;
            }
            float t_dis = Vector3.Distance( worldPosition, coverPointList[i].gridPoint.getWorldPosition() );
            if( t_dis < dis )
            {
                result = coverPointList[i];
                dis = t_dis;
            }
        }
        
        return result;
    }
}

/// <summary>
/// Holds one grid cell, the pawn currently occupying it and the CoverArea it belongs to; occupancy
/// is simply whether playerPawn is non-null.
/// </summary>
public class CoverPoint{
    public CoverPoint( SIVectorXZ p ){
        gridPoint = p;
        playerPawn = null;
    }

    public SIVectorXZ gridPoint{
        get;
        private set;
    }

    public CPlayerPawn playerPawn
    {
        get;
        private set;
    }
    public CoverArea cover
    {
        get;
        private set;
    }

    public void setParent( CoverArea area )
    {
        cover = area;
    }

    /// <summary>
    /// Overwrites any existing occupant without a check, and PlayerMoveOut clears the occupant
    /// unconditionally.
    /// </summary>
    public void PlayerMoveIn( CPlayerPawn p ){
        playerPawn = p;
    }
    public void PlayerMoveOut(){
        playerPawn = null;
    }

    public float getDistance( APawn pawn )
    {
        return ( gridPoint - pawn.trans.position ).magnitude;
    }
    public float getDistance( Transform pawn )
    {
        return ( gridPoint - pawn.position ).magnitude;
    }

    public bool isUsing(){
        return ( playerPawn != null );
    }

    /// <summary>
    /// Any teammate occupant gives true, so the IsDiscovery flag is consulted only for an occupant
    /// on another team.
    /// </summary>
    public bool hasDiscoveryEnemy( CPlayerPawn pawn )
    {
        if( !isUsing() ){
            return false;
        }
        if( playerPawn.TeamId == pawn.TeamId )
        {
            return true;
        }
        return playerPawn.IsDiscovery;
    }

    /// <summary>
    /// Both helpers need setParent to have run, since they dereference cover.
    /// </summary>
    public CoverPoint getOppositeOpoint(){
        return cover.getLinkedPoint( this );
    }

    public CoverPoint getClosestPoint(){
        return cover.getClosestPoint( this );
    }

    /// <summary>
    /// Compares only the x and z grid coordinates; c must not be null.
    /// </summary>
    public bool Equals( CoverPoint c ){
        return ( this.gridPoint.x == c.gridPoint.x && this.gridPoint.z == c.gridPoint.z );
    }
}

[System.Serializable]
public class CoverPointLink{
    public List<int> indexList; 
    /// <summary>
    /// Returns the entry after index, wrapping around. For [0, 2, 5], index 5 sits at position 2,
    /// and (2 + 1) % 3 = 0 yields 0. An absent index gives IndexOf -1 and so returns the first
    /// entry.
    /// </summary>
    public int getLinkedIndex( int index )
    {
        int nextIndex = ( indexList.IndexOf( index ) + 1 ) % indexList.Count;
        return indexList[nextIndex];
    }
}
