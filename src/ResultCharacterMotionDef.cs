/*
 * Picks and plays a result-screen motion. The Play methods choose one of the eight serialized
 * MotionData slots from the pawn's current weapon grip type and a random roll.
 * ApplyMotionCoroutine then starts the character animation and the camera animation on the node
 * animator, and schedules each expression change through the pawn's DelayAction. The chosen data
 * is returned so the caller can read values such as HoldTime; nothing here waits.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// リザルトの動作データ
/// </summary>
[CreateAssetMenu(menuName = "ScriptableObject/Result MotionDef")]
public class ResultCharacterMotionDef : ScriptableObject
{
    /// <summary>
    /// キャラクターのモーションの長さ
    /// </summary>
    public const float CharacterMotionLength = 2.0f;

    /// <summary>
    /// 遅延表情データ
    /// </summary>
    [Serializable]
    public class DelayEmotionData
    {
        public CEventPlayerAnimator.EExpression Expression;

        /// <summary>
        /// The inspector limits the delay to 0 to 5 seconds.
        /// </summary>
        [Range(0, 5.0f)]
        public float time;
    }

    /// <summary>
    /// モーション遅延発生データ
    /// </summary>
    [Serializable]
    public class MotionData
    {
        /// <summary>
        /// キャラクター追従モーション名
        /// </summary>
        public string CharacterMotionName = "AnimationName";

        /// <summary>
        /// カメラモーション名
        /// </summary>
        public string CameraMotionName = "CameraMotionName";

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
    /// プレイヤーの武器に合わせたVictoryアニメーション再生
    /// ランダム要素含む
    /// </summary>
    public MotionData PlayVictoryAnimation(CEventPlayerPawn pawn, Animator nodeAnimator)
    {
        var equipWeapon = pawn.CurrentWeapon.WeaponGripType;
        // Both bounds are ints, so the int overload runs and the roll is a whole number from 0 to
        // 99; the values 51 to 99, 49 of 100, count as above 50.
        float randomValue = UnityEngine.Random.Range(0, 100);
        MotionData data = null;

        if (equipWeapon == EWeaponType.RocketLauncher)
        {
            data = (randomValue > 50) ? VictoryRocketLauncher : VictoryGender;
            ApplyMotionCoroutine(pawn, nodeAnimator, data);
            return data;
        }
        else if (equipWeapon == EWeaponType.GrenadeLauncher || equipWeapon == EWeaponType.Handgun || equipWeapon == EWeaponType.SubmachineGun || equipWeapon == EWeaponType.Shotgun)
        {
            data = (randomValue > 50) ? VictoryNoneRocketLauncher : VictoryGender;
            ApplyMotionCoroutine(pawn, nodeAnimator, data);
            return data;
        }

        // Other grip types split three ways: 0 to 32 keeps VictoryNoneRocketLauncher, 33 to 65
        // becomes VictoryNoneRocketLauncherIK, and 66 to 99 becomes VictoryGender, because the
        // second check overrides the first.
        data = VictoryNoneRocketLauncher;
        if (randomValue >= 33)
        {
            data = VictoryNoneRocketLauncherIK;
        }
        if (randomValue >= 66)
        {
            data = VictoryGender;
        }
        ApplyMotionCoroutine(pawn, nodeAnimator, data);
        return data;
    }

    /// <summary>
    /// プレイヤーの武器に合わせたDefeatedアニメーション再生
    /// ランダム要素含む
    /// </summary>
    public MotionData PlayDefeatAnimation(CEventPlayerPawn pawn, Animator nodeAnimator)
    {
        var equipWeapon = pawn.CurrentWeapon.WeaponGripType;
        float randomValue = UnityEngine.Random.Range(0, 100);
        MotionData data = null;

        if (equipWeapon == EWeaponType.RocketLauncher)
        {
            // A roll of 51 or more gives DefeatGenderRocketLauncher, and 0 to 50 gives
            // DefeatRocketLauncher.
            data = (randomValue > 50) ? DefeatGenderRocketLauncher : DefeatRocketLauncher;
            ApplyMotionCoroutine(pawn, nodeAnimator, data);
            return data;
        }

        // Every non-rocket grip type shares this one split.
        data = (randomValue > 50) ? DefeatGenderNonRocketLauncher : DefeatNoneRocketLauncher;
        ApplyMotionCoroutine(pawn, nodeAnimator, data);
        return data;
    }

    /// <summary>
    /// アニメーション再生時の表情指定
    /// </summary>
    public static void ApplyMotionCoroutine(CEventPlayerPawn pawn, Animator nodeAnimator, MotionData data)
    {
        // 基礎モーション、カメラモーション適用
        pawn.PlayerAnimator.AnimatorRef.Play(data.CharacterMotionName);
        // The character and camera animations start in the same call, so they begin together.
        nodeAnimator.Play(data.CameraMotionName);

        // 遅延表情データ実行
        for (int i = 0; i < data.EmotionData.Count; i++)
        {
            // The copy is needed because a C# for-loop variable is shared by all iterations.
            // Capturing i directly would make every delayed callback read the final count and
            // index out of range.
            int _index = i;
            pawn.DelayAction(data.EmotionData[_index].time, () =>
            {
                pawn.ChangeExpressionWithMouth(data.EmotionData[_index].Expression);
            });
        }
    }

    public MotionData VictoryNoneRocketLauncherIK;
    public MotionData VictoryNoneRocketLauncher;
    public MotionData VictoryRocketLauncher;
    public MotionData VictoryGender;

    public MotionData DefeatNoneRocketLauncher;
    public MotionData DefeatRocketLauncher;
    public MotionData DefeatGenderNonRocketLauncher;
    public MotionData DefeatGenderRocketLauncher;
}
