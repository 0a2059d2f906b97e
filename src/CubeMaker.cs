/*
 * Spawns primitive cubes raised above grid positions as visual markers, and tracks them in a
 * shared static list so clearCube can destroy them all together.
 */
using System.Collections.Generic;
using UnityEngine;

public static class CubeMaker{
    public static List<GameObject> createdList;
    public static void clearCube(){
        // If the list is still null, no cube can exist yet, because createFloatingCube creates the
        // list before spawning.
        if( createdList == null ){
            createdList = new List<GameObject>();
            return ;
        }
        foreach( GameObject g in createdList ){
            Object.Destroy( g );
        }
        createdList.Clear();
    }
    public static void createFloatingCube( Vector3 gridPosition, float size = 1f, float height = 5f, bool log = false ){
        if( createdList == null ){
            createdList = new List<GameObject>();
        }
        var cube = GameObject.CreatePrimitive( PrimitiveType.Cube );
        cube.transform.position = gridPosition + Vector3.up * height;
        cube.transform.localScale = Vector3.one * size;
        createdList.Add( cube );
        if(!log)
        {
            return;
        }
        Debug.Log("============================================");
        Debug.Log("cube position : " + (gridPosition + Vector3.up * height ) );
    }
}
