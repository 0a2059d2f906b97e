/*
 * Play-menu variant of AGameInfoOutGame: its lifecycle methods only defer to the base, its
 * next-scene list is just "home", and its match coroutine yields every frame forever without
 * ending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CGameInfo_PlayMenu : AGameInfoOutGame
{
    protected override void Awake()
    {
        base.Awake();
    }

	protected override void Start ()
    {
        base.Start();
    }

    protected override void Update()
    {
        base.Update();
    }
    
    protected override List<string> SetupNextLoadScene()
    {
        List<string> ret = new List<string>();

        ret.Add( "home" );
        
        return ret;
    }    

    protected override IEnumerator MatchInProgressCoroutine()
    {
        while ( true )
        {
            yield return null;
        }
    }
}
