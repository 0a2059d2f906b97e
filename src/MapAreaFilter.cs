/*
 * Narrows lists of cover areas, sub-areas and cover points for the map searches. Every method
 * returns a new list, leaving the caller's input unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public static class MapAreaFilter
{
    //指定したプレイヤーに対して、敵がいるか否か
    public static List<CoverArea> teamCoverAreaFilter( List<CoverArea> coverArea, CPlayerPawn pawn )
    {
        List<CoverArea> result = new List<CoverArea>();
        result.AddRange( coverArea );
        result.RemoveAll( x => !x.hasEnemy( pawn ) );
        return result;
    }

    /// <summary>
    /// Keeps, in their original order, the sub-areas whose hasForwardPoint accepts pawn and
    /// forwardDirection.
    /// </summary>
    public static List<MapSubArea> forwardSubAreaFilter( List<MapSubArea> subArea, Transform pawn, Vector3 forwardDirection )
    {
        List<MapSubArea> newsubArea = new List<MapSubArea>();
        newsubArea.AddRange( subArea );
        List<MapSubArea> result = new List<MapSubArea>();
        for( int i = 0; i < newsubArea.Count; i++ )
        {
            if( !newsubArea[i].hasForwardPoint( pawn, forwardDirection ) ){
                continue;
            }
            
            result.Add( newsubArea[i]);
        }
        return result;
    }


    //(pawn自身から進みたい)次の前方方向にある場所だけに絞る
    public static List<CoverArea> forwardCoverAreaFilter( List<CoverArea> coverAreaList, CPlayerPawn pawn, Vector3 forwardDirection ,bool stack = false )
    {
        List<CoverArea> result = new List<CoverArea>();
        //方向が無効なら全てを返す。
        if( forwardDirection.IsInvalid() )
        {
            result.AddRange( coverAreaList );
            return result;
        }
        // Stack mode keeps only areas strictly ahead along z; any offset whose z times
        // forwardDirection.z is zero or less is removed.
        if( stack )
        {
            result.AddRange( coverAreaList );
            result.RemoveAll( x => ( ( x.position - pawn.trans.position ).z * forwardDirection.z <= 0 ) );
            return result;
        }
        //これがデフォ
        
        result.AddRange( coverAreaList );
        // Default mode: among areas behind or level with the pawn, keeps the one nearest the pawn
        // for each exact z offset, then removes those nearest ones from the result. With forward z
        // 1, A at +5, and B and C at -2 with distances 3 and 4, the result is [A, C].
        Dictionary<float, CoverArea> zStack = new Dictionary<float, CoverArea>();
        for( int i = 0; i < result.Count; i++ )
        {
            float z =( result[i].position - pawn.trans.position ).z ;
            
            bool condition = ( z * forwardDirection.z <= 0 );
            
            if( !condition )
            {
                continue;
            }
            CoverArea current = result[i];
            if ( !zStack.ContainsKey( z ) )
            {
                zStack.Add( z, current );
                continue;
            }
            CoverArea stackarea = zStack[z];
            float stackDis = stackarea.getDistance( pawn );
            float currenDis = current.getDistance( pawn );
            zStack[ z ] = ( currenDis < stackDis )? current : stackarea;
        }
        result.RemoveAll(x => zStack.ContainsValue( x ) );
        return result;
    }
    
    /// <summary>
    /// A null ignoreList returns a plain copy. Matching uses List.Contains, which for CoverPoint is
    /// reference identity.
    /// </summary>
    public static List<CoverPoint> ignoreCoverPoint( List<CoverPoint> pointList, List<CoverPoint> ignoreList )
    {
        List<CoverPoint> result = new List<CoverPoint>();
        result.AddRange( pointList );
        if( ignoreList != null )
        {
            result.RemoveAll( point => ignoreList.Contains( point ) );
        }
        return result;
    }

    public static List<CoverArea> ignoreCoverArea( List<CoverArea> areaList, List<CoverArea> ignoreList )
    {
        List<CoverArea> result = new List<CoverArea>();
        result.AddRange( areaList );
        if( ignoreList != null )
        {
            result.RemoveAll( point => ignoreList.Contains( point ) );
        }
        return result;
    }



   
}
