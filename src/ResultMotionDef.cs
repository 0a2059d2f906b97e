/*
 * Plays a randomly chosen victory or defeat motion from serialized lists. Each Play method picks
 * an index uniformly with the int Random.Range, whose upper bound is exclusive, and yields
 * ApplyMotionCoroutine. That coroutine starts the character and camera animations, schedules
 * expression changes, then waits HoldTime seconds, so a caller running a Play method as a
 * coroutine resumes only after that hold. An empty list makes the indexing throw.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// モーションデータ
/// </summary>
[CreateAssetMenu(menuName = "ScriptableObject/Result MotionDef")]
public class ResultMotionDef : ScriptableObject
{
	/// <summary>
	/// 一つの動作のデータ
	/// 映像名、再生時間を保持する
	/// </summary>
	[Serializable]
	public class MotionData
	{
		/// <summary>
		/// キャラクター追従モーション名
		/// </summary>
		public string CharacterMotionName = "Yay";

		/// <summary>
		/// カメラモーション名
		/// </summary>
		public string CameraMotionName = "Yaay";

		/// <summary>
		/// 遅延表情モーションリスト
		/// </summary>
		public List<DelayEmotionData> EmotionData = new List<DelayEmotionData>();

		/// <summary>
		/// 最低限保持する時間
		/// </summary>
		public float HoldTime = 1.0f;
	}

	/// <summary>
	/// 勝利時に行う動作データリスト
	/// </summary>
	public List<MotionData> VictoryMotionDataList = new List<MotionData>();

	/// <summary>
	/// 敗北時に行う動作データリスト
	/// </summary>
	public List<MotionData> DefeatedMotionDataList = new List<MotionData>();

	/// <summary>
	/// 勝利モーション
	/// </summary>
	public IEnumerator PlayVictoryMotion( CEventPlayerPawn pawn, Animator characterNodeAnimator )
	{
		// ランダム選出
		int index = UnityEngine.Random.Range( 0, VictoryMotionDataList.Count );

		// モーション実行
		yield return ApplyMotionCoroutine( pawn, characterNodeAnimator, VictoryMotionDataList[ index ] );
	}

	/// <summary>
	/// 敗北モーション
	/// </summary>
	public IEnumerator PlayDefeatMotion(CEventPlayerPawn pawn, Animator characterNodeAnimator)
	{
		// ランダム選出
		int index = UnityEngine.Random.Range(0, DefeatedMotionDataList.Count);

		// モーション実行
		yield return ApplyMotionCoroutine(pawn, characterNodeAnimator, DefeatedMotionDataList[index]);
	}

	/// <summary>
	/// アニメーション再生時の表情指定
	/// </summary>
	public static IEnumerator ApplyMotionCoroutine(CEventPlayerPawn pawn, Animator characterNodeAnimator, MotionData data )
	{
		// 基礎モーション、カメラモーション適用
		pawn.PlayerAnimator.forcePlayAnimation( data.CharacterMotionName );
		characterNodeAnimator.Play (data.CameraMotionName );

		// 遅延表情データ実行
		for ( int i = 0; i < data.EmotionData.Count; i++)
		{
			// for文フックで内部関数が捕捉指定してくれないため
			var emotionData = data.EmotionData;
			int index = i;

			// Expressions are only scheduled and the coroutine does not wait for them, so an entry
			// whose time exceeds HoldTime fires after the coroutine has finished.
			pawn.DelayAction( emotionData[ index ].time, () =>
            {
                pawn.ChangeExpressionWithMouth( emotionData[ index ].Expression ) ;
            } );
		}
	   
        // モーションの最低限保持期間
		yield return new WaitForSeconds (data.HoldTime);
	}
}
