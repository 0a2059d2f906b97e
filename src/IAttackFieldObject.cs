/*
 * Queries that a firing field object answers: firing-area checks for a pawn or a point, current
 * target, enemy color and muzzle position.
 */
using UnityEngine;

public interface IAttackFieldObject
{
	bool IsInFiringArea( APawn obj );
	bool IsInFiringArea( Vector3 position );
	bool IsNowTarget( APawn pawn );
	TargetColor GetEnemyColor( APawn target );
    Vector3 GetCurrentWeaponMuzzlePosition();
}
