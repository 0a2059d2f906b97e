/*
 * Provides a 100000 starting distance and a strictly-less test, so a new distance must be smaller
 * to count as better.
 */
using UnityEngine;

//次に移動する距離を計算する方法を公開するクラス
public class MapAreaClosestNavigator : MapAreaNavigator
{
    public MapAreaClosestNavigator(){}
    //距離の初期値を返す。
    public float initDistance()
    {
        return 100000f;
    }

    //次のエリアに移動するかどうかを決める
    public bool distanceCondition( float pawnDistance, float currentDistance )
    {
        return pawnDistance < currentDistance ;
    }

}
