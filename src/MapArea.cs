/*
 * Groups CoverArea components into MapSubArea clusters and runs the searches that pick a
 * CoverPoint for a pawn to move to. Both array constructors fill mapSubAreaList, coverareList and
 * supplyBoxUnitList, then call refreshSubAreaData and registerCoverPointDictionary in that order.
 * The cover areas must already have run initCoverAreaData, since the dictionary reads each
 * coverPointList. Most searches share one pattern: copy the candidate sub-areas, let MapAreaFinder
 * rank them with a navigator, reject a candidate that is an enemy supply box or yields no point,
 * remove it and try again until a point is found or the list is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapArea
{
    public List<MapSubArea> mapSubAreaList
    {
        get;
        private set;
    }

    public List<CoverArea> coverareList
    {
        get;
        private set;
    }

    public Dictionary<Vector3, CoverPoint> coverPointDictionary
    {
        get;
        private set;
    }

    public List<CSupplyBoxUnit> supplyBoxUnitList{
        get;private set;
    }

    /// <summary>
    /// Only mapSubAreaList is created here. coverareList, supplyBoxUnitList and
    /// coverPointDictionary stay null, so getCoverPoint and addSupplyBoxUnit throw on an instance
    /// built this way.
    /// </summary>
    public MapArea()
    {
        mapSubAreaList = new List<MapSubArea>();
    }

    /// <summary>
    /// Clusters cover areas by proximity. A cover area within 1.1 of an existing sub-area, measured
    /// by minCoverDistance, joins the first such sub-area; otherwise it starts a new one. Field
    /// objects without a CoverArea are skipped entirely, including for supply box registration.
    /// </summary>
    public MapArea( CFieldObject[] fieldObject )
    {
		mapSubAreaList = new List<MapSubArea>();
		
		coverareList = new List<CoverArea>();

        supplyBoxUnitList = new List<CSupplyBoxUnit>();
        
        for( int i = 0; i < fieldObject.Length; i++ )
        {
            CoverArea coverArea = fieldObject[i].GetComponent<CoverArea>();
            if ( coverArea == null )
			{
                continue;
			}

            bool connected = false;
            int j;
            float minDistance;
            for(j = 0; j < mapSubAreaList.Count; j++ ){
                minDistance = mapSubAreaList[j].minCoverDistance( coverArea );
                if( 1.1f < minDistance )
                {
                    continue;
                }
                connected = true;
                mapSubAreaList[j].addCoverArea( coverArea );
                break;
            }

            // The supply box and the flat cover list entry are recorded whether or not the area
            // joined an existing cluster.
            addSupplyBoxUnit( fieldObject[i].gameObject );
            coverareList.Add( coverArea );
            

            if( connected )
            {
                continue;    
            }
            MapSubArea newSubArea = new MapSubArea();
            newSubArea.addCoverArea( coverArea );
            mapSubAreaList.Add( newSubArea );

        }
        // A single backward pass merges clusters that are close to an earlier cluster. For i from
        // the end, cur is passed to MergeArea on the first earlier sub-area within 1.1, scanning j
        // downward, and is then removed. With A, B, C where only A and C are close, i = 2 skips B
        // and merges C into A; i = 1 then compares B with A after that merge. Index 0 is never a
        // cur.
        for( int i = mapSubAreaList.Count - 1; 0 < i; i-- ){
            MapSubArea cur = mapSubAreaList[i];
            for( int j = i - 1; 0 <= j; j-- ){
                MapSubArea middle = mapSubAreaList[j];
                float minDistance = cur.minCoverDistance( middle );
                if( 1.1f < minDistance )
                {
                    continue;
                }

                middle.MergeArea( cur );

                mapSubAreaList.RemoveAt( i );
                break;  
            }
        }

        refreshSubAreaData();

        Debug.Log("============================================");
        Debug.Log("maparea count : " + mapSubAreaList.Count);
        registerCoverPointDictionary();
    }

    /// <summary>
    /// Builds sub-areas from each team's stored index lists instead of by distance, with no merge
    /// pass. team0's sub-areas come first in mapSubAreaList, followed by team1's.
    /// </summary>
    public MapArea( CFieldObject[] team0FieldObj, CFieldObject[] team1FieldObj, CUserMapInfo team0, CUserMapInfo team1 )
    {
		mapSubAreaList = new List<MapSubArea>();
		
		coverareList = new List<CoverArea>();

        supplyBoxUnitList = new List<CSupplyBoxUnit>();

        Debug.Log("============================================");
        Debug.Log("team 0");
        addSubAreaInfo( team0FieldObj, team0);
        Debug.Log("============================================");
        Debug.Log("team 1");
        addSubAreaInfo( team1FieldObj, team1);

        refreshSubAreaData();

        Debug.Log("============================================");
        Debug.Log("maparea count : " + mapSubAreaList.Count);
        registerCoverPointDictionary();
    }
    
    /// <summary>
    /// Each index in a SubAreaInfo addresses fobj, so it must be below fobj.Length. Each listed
    /// area goes into the new sub-area and into coverareList, and into supplyBoxUnitList if it has
    /// a supply box.
    /// </summary>
    private void addSubAreaInfo( CFieldObject[] fobj, CUserMapInfo mapInfo ){
        List<SubAreaInfo> area = mapInfo.subAreaInfoList;
        for( int i = 0; i < area.Count; i++ ){
            MapSubArea subArea = new MapSubArea();
            for( int j = 0; j < area[i].indexList.Count; j++ ){
                int index = area[i].indexList[j];
                Debug.Log("============================================");
                Debug.Log("index " + index + " i " + i + " name " + mapInfo.name + " fobjlength  " + fobj.Length );

                CoverArea coverArea = fobj[index].gameObject.GetComponent<CoverArea>();
                subArea.addCoverArea( coverArea );

                addSupplyBoxUnit( fobj[index].gameObject );

                coverareList.Add( coverArea );
            }
            mapSubAreaList.Add( subArea );
        }
    }

    public void addSupplyBoxUnit( GameObject g )
    {
        CSupplyBoxUnit supplyUnit = g.GetComponent<CSupplyBoxUnit>();
        if( supplyUnit == null )
        {
            return ;
        }
        supplyBoxUnitList.Add( supplyUnit );
    }

    /// <summary>
    /// Keys are exact Vector3 world positions from getWorldPosition, so getCoverPoint only hits on
    /// an exact match. When two points share a position, the later one stays in the dictionary.
    /// </summary>
    private void registerCoverPointDictionary()
    {
        coverPointDictionary = new Dictionary<Vector3, CoverPoint>();
        for( int i = 0; i < coverareList.Count; i++ ){
            CoverArea cover = coverareList[i];
            for( int j = 0; j < cover.coverPointList.Count; j++ ){
                CoverPoint point = cover.coverPointList[j];
                coverPointDictionary[point.gridPoint.getWorldPosition()] = point;
            }
        }
    }

	/// <summary>
	/// index must be a valid position in mapSubAreaList. refreshSubAreaData is not called here.
	/// </summary>
	public void addCoverToArea( CoverArea coverArea, int index )
	{
		mapSubAreaList[ index ].addCoverArea( coverArea );
	}

	public void refreshSubAreaData()
	{
		for (int i = 0; i < mapSubAreaList.Count; i++) {
            mapSubAreaList[i].initSubAreaData();
        }
    }


    /// <summary>
    /// Candidate areas come from FindClosestSubArea, minus the area the pawn currently stands in.
    /// Each round, FindCoverArea picks one with a furthest navigator. Enemy supply boxes, and areas
    /// where FindPoint with a closest navigator finds nothing, are removed before the next round; a
    /// null pick ends the search.
    /// </summary>
    public CoverPoint findClosestForwardPoint( CPlayerPawn pawn, Vector3 forwardDirection, int numbers = 1)
    {
        List<CoverArea> resultAreaList = MapAreaFinder.FindClosestSubArea( mapSubAreaList, pawn, forwardDirection, numbers );
        List<CoverArea> ignoreCoverAreaList = new List<CoverArea>();
        if( pawn.currentStayingCoverPoint != null ){
            ignoreCoverAreaList.Add( pawn.currentStayingCoverPoint.cover );
        }
        List<CoverArea> useMapArea = MapAreaFilter.ignoreCoverArea( resultAreaList, ignoreCoverAreaList );
        while (0 < useMapArea.Count)
        {
            CoverArea nextCover = MapAreaFinder.FindCoverArea( pawn.trans, useMapArea, new MapAreaFurthestNavigator() );
            if( nextCover == null ){
                return null;
            }
            if( nextCover.isEnemySupplyBox( pawn ) ){
                useMapArea.Remove( nextCover );
                continue;
            }
            CoverPoint point = MapAreaFinder.FindPoint( pawn, false, nextCover.coverPointList, new MapAreaClosestNavigator() );
            if( point != null )
            {
                return point;
            }
            useMapArea.Remove( nextCover );
        }
        return null;
    }

    /// <summary>
    /// Walks sub-areas in the order FindSubAreaVec ranks them against point's world position, and
    /// returns the chosen sub-area's closest point. A sub-area is dropped when that point is null
    /// or belongs to an enemy supply box.
    /// </summary>
    public CoverPoint findClosetCoverPoint( CPlayerPawn player, CoverPoint point ){
        List<MapSubArea> useSubArea = new List<MapSubArea>();
        useSubArea.AddRange( mapSubAreaList );

        while ( 0 < useSubArea.Count )
        {
            MapSubArea targetMapArea = null;
            targetMapArea = MapAreaFinder.FindSubAreaVec( point.gridPoint.getWorldPosition(), useSubArea, new MapAreaClosestNavigator(), player );
            if( targetMapArea == null ){
                return null;
            }
            CoverPoint closestPoint = targetMapArea.getClosestPoint( point );
            if( closestPoint != null && closestPoint.cover != null && closestPoint.cover.isEnemySupplyBox( player ) )
            {
                useSubArea.Remove( targetMapArea );
                continue;
            }
            
            if( closestPoint != null )
            {
                return closestPoint;
            }
            useSubArea.Remove( targetMapArea );
        }

        return null;
    }

    /// <summary>
    /// Ignores the cover areas that both pawns currently stand in. Within the sub-area closest to
    /// the target, the cover area closest to the target is tried. A missing cover area, an enemy
    /// supply box, or no AttackAblePoint from FindTargetPoint discards the whole sub-area, not just
    /// that cover area.
    /// </summary>
    public CoverPoint findAttackAblePoint(  CPlayerPawn player, CPlayerPawn target ){
        List<MapSubArea> useSubArea = new List<MapSubArea>();
        useSubArea.AddRange( mapSubAreaList );
        List<CoverArea> ignoreCoverAreaList = new List<CoverArea>();
        if( player.currentStayingCoverPoint != null ){
            ignoreCoverAreaList.Add( player.currentStayingCoverPoint.cover );
        }
        if( target.currentStayingCoverPoint != null ){
            ignoreCoverAreaList.Add( target.currentStayingCoverPoint.cover );
        }

        while (0 < useSubArea.Count)
        {
            MapSubArea subAreaList = MapAreaFinder.FindSubArea( target.trans, useSubArea, new MapAreaClosestNavigator(),player );
            if( subAreaList == null ){
                return null;;
            }
            List<CoverArea> ignoreIncludeList = MapAreaFilter.ignoreCoverArea( subAreaList.coverAreaList, ignoreCoverAreaList );  
            CoverArea nextCover = MapAreaFinder.FindCoverArea( target.trans, ignoreIncludeList, new MapAreaClosestNavigator() );
            if( nextCover == null ){
                useSubArea.Remove( subAreaList );
                continue;
            }
            if( nextCover.isEnemySupplyBox( player )){
                useSubArea.Remove( subAreaList );
                continue;
            }
            CoverPoint point = MapAreaFinder.FindTargetPoint( player, target, false, nextCover.coverPointList, new MapAreaClosestNavigator(), MapAreaFinder.CheckType.AttackAblePoint ); 
            if( point != null )
            {
                return point;
            }
            useSubArea.Remove( subAreaList );
        }
        return null;
    }

    /// <summary>
    /// Runs the same search as findAttackAblePoint, except that only the player's current cover is
    /// ignored. A found point is also rejected when the target implements IAttackFieldObject and
    /// reports the point inside its firing area.
    /// </summary>
    public CoverPoint findAttackAblePointFieldObject(  CPlayerPawn player, APawn target ){
        List<MapSubArea> useSubArea = new List<MapSubArea>();
        useSubArea.AddRange( mapSubAreaList );
        List<CoverArea> ignoreCoverAreaList = new List<CoverArea>();
        if( player.currentStayingCoverPoint != null ){
            ignoreCoverAreaList.Add( player.currentStayingCoverPoint.cover );
        }

        while (0 < useSubArea.Count)
        {
            MapSubArea subAreaList = MapAreaFinder.FindSubArea( target.trans, useSubArea, new MapAreaClosestNavigator(),player );

            if( subAreaList == null ){
                return null;;
            }
            List<CoverArea> ignoreIncludeList = MapAreaFilter.ignoreCoverArea( subAreaList.coverAreaList, ignoreCoverAreaList );  
            CoverArea nextCover = MapAreaFinder.FindCoverArea( target.trans, ignoreIncludeList, new MapAreaClosestNavigator() );
            if( nextCover == null ){
                useSubArea.Remove( subAreaList );
                continue;
            }
            if( nextCover.isEnemySupplyBox( player )){
                useSubArea.Remove( subAreaList );
                continue;
            }
            CoverPoint point = MapAreaFinder.FindTargetPoint( player, target, false, nextCover.coverPointList, new MapAreaClosestNavigator(), MapAreaFinder.CheckType.AttackAblePoint ); 
            if( point != null )
            {
                IAttackFieldObject fieldObj = target as IAttackFieldObject;
                if( fieldObj != null ){
                    if( fieldObj.IsInFiringArea( point.gridPoint.getWorldPosition() ) )
                    {
                        // A point inside the firing area discards the entire sub-area, so other
                        // cover areas in it are not tried.
                        useSubArea.Remove( subAreaList );

                        continue;
                    }
                }

                return point;
            }

            useSubArea.Remove( subAreaList );
        }
        return null;
    }

    /// <summary>
    /// The sign of the z offset picks the search axis: player z 4 and target z 10 give z = 6 and
    /// targetDir (0, 0, 1). When both z values match, the player's team direction supplies the
    /// sign. Three passes run in order. The first keeps sub-areas that hasForwardPoint accepts from
    /// the target along -targetDir and from the player along targetDir. The second applies only the
    /// target filter. The third searches from the target along targetDir.
    /// </summary>
    public CoverPoint findCounterAblePoint( CPlayerPawn player, APawn target ){
        List<MapSubArea> useSubArea = new List<MapSubArea>();
        useSubArea.AddRange( mapSubAreaList );
        float z = target.trans.position.z - player.trans.position.z;
        if( z == 0 ){
            z = GameDef.TeamDirection( player.TeamId ).z;
        }
        Vector3 targetDir = new Vector3( 0, 0, z ).normalized;
        // forwardSubAreaFilter copies useSubArea and the passes only remove from their copies, so
        // each pass starts from every sub-area.
        CoverPoint resultForward = findCounterAbleForwardPoint( useSubArea, player, target, -targetDir, true );
        if( resultForward != null ){
            return resultForward;
        }
        resultForward = findCounterAbleForwardPoint( useSubArea, player, target, -targetDir, false );
        if( resultForward != null ){
            return resultForward;
        }
        return findCounterAbleForwardPoint( useSubArea, player, target,  targetDir, false );
    }


    /// <summary>
    /// Removes a sub-area from its filtered copy on each failure before the next round. The point
    /// is picked with a furthest navigator and CheckType.CounterAblePoint.
    /// </summary>
    public CoverPoint findCounterAbleForwardPoint ( List<MapSubArea> area, CPlayerPawn player, APawn target ,Vector3 forwardVec, bool Intermediate = false ){
        float weaponRange = ( player.CurrentWeapon != null ) ? player.CurrentWeapon.CurrentStrengthParams.MaxRange : 0;

        List<CoverArea> ignoreCoverAreaList = new List<CoverArea>();
        if( player.currentStayingCoverPoint != null ){
            ignoreCoverAreaList.Add( player.currentStayingCoverPoint.cover );
        }
        CPlayerPawn t_pawn = target as CPlayerPawn;
        if( t_pawn != null && t_pawn.currentStayingCoverPoint != null ){
            ignoreCoverAreaList.Add( t_pawn.currentStayingCoverPoint.cover );
        }
        List<MapSubArea> forwardArea = MapAreaFilter.forwardSubAreaFilter( area, target.trans, forwardVec );
        if( Intermediate )
        {
            forwardArea = MapAreaFilter.forwardSubAreaFilter( forwardArea, player.trans, -forwardVec );
        }

        while ( 0 < forwardArea.Count )
        {
            MapSubArea targetMapArea = null;
            targetMapArea = MapAreaFinder.FindSubArea( player.trans, forwardArea, new MapAreaClosestNavigator(), player );

            
            if( targetMapArea == null ){
                return null;;
            }

            // Skips any sub-area whose coverPointList holds player.prevStayingCoverPoint.
            if( player.prevStayingCoverPoint != null && targetMapArea.coverPointList.Contains( player.prevStayingCoverPoint ) )
            {
                forwardArea.Remove( targetMapArea );
                continue;
            }

            
            List<CoverArea> ignoreIncludeList = MapAreaFilter.ignoreCoverArea( targetMapArea.coverAreaList, ignoreCoverAreaList );            
            CoverArea nextCover = MapAreaFinder.FindCoverArea( player.trans, ignoreIncludeList, new MapAreaClosestNavigator() );
            if( nextCover == null ){
                forwardArea.Remove( targetMapArea );
                continue;
            }
            if( nextCover.isEnemySupplyBox( player ) )
            {
                forwardArea.Remove( targetMapArea );
                continue;   
            }

            
            CoverPoint point = MapAreaFinder.FindTargetPoint( player, target, false, nextCover.coverPointList, new MapAreaFurthestNavigator(), MapAreaFinder.CheckType.CounterAblePoint );
            if( point != null )
            {
                return point;
            }
            forwardArea.Remove( targetMapArea );
        }

        return null;
    }
    
    /// <summary>
    /// Differs from the other searches by ignoring no cover areas and by a range check. The chosen
    /// cover area's position must lie within distance of target; with distance 8, an area 10 away
    /// discards its whole sub-area. The point is then chosen with a furthest navigator.
    /// </summary>
    public CoverPoint findCoverPointInRange( CPlayerPawn player, Transform target, float distance ){
        List<MapSubArea> useSubArea = new List<MapSubArea>();
        useSubArea.AddRange( mapSubAreaList );
        while (0 < useSubArea.Count)
        {

            MapSubArea targetMapArea = null;
            targetMapArea = MapAreaFinder.FindSubArea( target, useSubArea, new MapAreaClosestNavigator(), player );

            if( targetMapArea == null ){
                return null;;
            }
            
            CoverArea nextCover = MapAreaFinder.FindCoverArea( target, targetMapArea.coverAreaList, new MapAreaClosestNavigator() );
            if( nextCover == null ){
                useSubArea.Remove( targetMapArea );
                continue;
            }
            if(nextCover.isEnemySupplyBox( player )){
                useSubArea.Remove( targetMapArea );
                continue;   
            }
            float realDistance = ( nextCover.position - target.position ).magnitude;
            if( distance < realDistance )
            {
                useSubArea.Remove( targetMapArea );
                continue;   
            }

            CoverPoint point = MapAreaFinder.FindPoint( target, nextCover.coverPointList, new MapAreaFurthestNavigator() );
            if( point != null )
            {
                return point;
            }
            useSubArea.Remove( targetMapArea );
        }
        
        return null;
    }

    public CoverPoint findSupplyBoxUnitPoint( CPlayerPawn pawn ){
        return MapAreaFinder.findClosesActiveSupplyBoxUnitCoverPoint( supplyBoxUnitList, pawn, new MapAreaClosestNavigator() );
    }

    /// <summary>
    /// Throws if coverPointDictionary was never built, as with the parameterless constructor;
    /// otherwise returns null on a miss.
    /// </summary>
    public CoverPoint getCoverPoint( Vector3 position ){
        if( coverPointDictionary.ContainsKey( position ) ){
            return coverPointDictionary[position];
        }
        return null;
    }

    /// <summary>
    /// The loop body runs at most once. It returns the sub-area FindSubArea picks with no pawn, or
    /// null, including when mapSubAreaList is empty.
    /// </summary>
    public MapSubArea findClosestSubArea( Transform trans ){
        List<MapSubArea> useSubArea = new List<MapSubArea>();
        useSubArea.AddRange( mapSubAreaList );
        while (0 < useSubArea.Count)
        {
            MapSubArea targetMapArea = null;
            targetMapArea = MapAreaFinder.FindSubArea( trans, useSubArea, new MapAreaClosestNavigator(), null );

            if( targetMapArea != null ){
                return targetMapArea;
            }
            break;
        }
        return null;
    }
    

    /// <summary>
    /// Returns the first sub-area whose coverAreaList holds coverArea.
    /// </summary>
    public MapSubArea GetSubAreaContainCoverArea( CoverArea coverArea )
    {
        if( coverArea == null )
        {
            return null;
        }
        for( int i = 0; i < mapSubAreaList.Count; i++ )
        {
            if( mapSubAreaList[i].coverAreaList.Contains( coverArea ) )
            {
                return mapSubAreaList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first sub-area whose containPoint accepts coverPoint, with no distance
    /// comparison.
    /// </summary>
    public MapSubArea findClosetSubArea( CoverPoint coverPoint ){
        if( coverPoint == null ){
            return null;
        }
        for( int i = 0; i < mapSubAreaList.Count; i++ )
        {
            if( mapSubAreaList[i].containPoint( coverPoint ) ){
                return mapSubAreaList[i];
            }
        }
        return null;
    }
    
}
