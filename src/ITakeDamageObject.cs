using UnityEngine;

public interface ITakeDamageObject
{
    float MaxHealth { get; }
    float Health { get; }
    EAliveState AliveState { get; }

    /// <summary>
    /// ダメージを受ける事が出来るか
    /// </summary>
    bool CanTakeDamage { get; }

	/// <summary>
	/// ダウン状態に出来るか
	/// </summary>
	bool CanDowned { get; }

    /// <summary>
    /// エイミングターゲットとする中心座標
    /// コライダーの中心ではなく、キャラクターの位置を基準としたワールド座標系のオフセット
    /// </summary>
    Vector3 AimCenterOffset { get; }

    /// <summary>
    /// エイミングターゲットとする中心座標
    /// </summary>
    Vector3 AimCenterPosition { get; }

    /// <summary>
    /// エイミングターゲットとする頭部の座標
    /// </summary>
    Vector3 AimHeadShotPosition { get; }

    /// <summary>
    /// The net targets argument picks which clients the health change reaches.
    /// </summary>
    void SetHealth(ENetTargets i_eNetTargets, float i_Health);

    void AddHealth(ENetTargets i_eNetTargets, ref SAddHealthInfo i_Info);

    /// <summary>
    /// Damage info is passed by reference, so the callee can change the caller's struct.
    /// </summary>
    void TakeDamage(ref SDamageInfo i_Info);
}
