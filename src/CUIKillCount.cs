/*
 * Counts kill streaks: killedEnemy raises the counts and restarts a timer, Update ends the streak
 * once the timer reaches the current killCountList entry's period, and each kill from the second
 * on takes that entry's bonus and effect. PostDamage adds the latest bonus to the instigator's
 * score, and other code reaches this component through instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class CUIKillCount : MonoBehaviour
{
	public static CUIKillCount instance = null;

	public int maxComboKillCount { private set; get; }
	public int CurrentbonusScore { private set; get; }
	public int TotalBonusScore { private set; get; }

	[SerializeField]
	List<KillCount> killCountList = null;

	private const float comboKillPeriod = 30.0f;
	private const float animationPeriod = 2.0f;


	private int killedCount = 0;
	private int trueComboKillCount = 0;
	private float killingTimeCount = 0;

	void Start()
	{
		instance = this;

		maxComboKillCount = 0;
		CurrentbonusScore = 0;
		
		resetStatus();
	}

	void OnDestroy()
	{
		instance = null;
	}

	void resetStatus()
	{
		killedCount = 0;
		trueComboKillCount = 0;
		killingTimeCount = comboKillPeriod;
		CurrentbonusScore = 0;

		for( int i = 0; i < killCountList.Count; ++ i )
		{
			killCountList[i].forceActivateEffect( false );
		}
	}

	void Update()
	{
		// The entry index is kills minus two, clamped to the list: kill 2 uses entry 0, kill 3
		// uses entry 1, and any count past the list reuses the last entry.
		int killingNum = killedCount - 2;
		killingNum = Mathf.Clamp( killingNum, 0, killCountList.Count-1 );
		if( killingTimeCount < killCountList[killingNum].period ){
			killingTimeCount += Time.deltaTime;
		}else{
			resetStatus();
		}
	}

	public void killedEnemy( ITakeDamageObject takeDamageObject )
	{
		APawn pawn = takeDamageObject as APawn;
		if( pawn != null ){
			CFieldObject fieldObj = pawn.gameObject.GetComponent<CFieldObject>();
			// Pawns carrying a CFieldObject are not counted at all.
			if( fieldObj != null ){
				return;
			}
		}

		killedCount ++;
		trueComboKillCount ++;

		maxComboKillCount = Mathf.Max( maxComboKillCount, trueComboKillCount );

		killingTimeCount = 0;
		// A lone kill restarts the timer but earns no bonus.
		if( killedCount < 2 ){ return; }

		int currentFocusNum = killedCount - 2;
		currentFocusNum = Mathf.Clamp( currentFocusNum, 0, killCountList.Count-1 );
		CurrentbonusScore = (int)killCountList[currentFocusNum].extraScore;
		TotalBonusScore += CurrentbonusScore;

		if( !gameObject.activeSelf ){ return; }
		StartCoroutine( killCountList[currentFocusNum].playEffect( animationPeriod ) );
		// Switches off the previous entry's effect so only the newest tier stays active.
		if( 0 < currentFocusNum ){
			killCountList[currentFocusNum-1].forceActivateEffect( false );
		}
	}

	public void PostDamage( ref SDamageInfo damageInfo )
	{
		APawn instigatorPawn = damageInfo.instigatorPawn;
		CPawnReplicationInfo pri = (instigatorPawn == null)? null : instigatorPawn.PRI;
		if( pri == null ){ return; }

		pri.SetScore( ENetTargets.All, pri.PRD.Score + CurrentbonusScore );
	}
}
