/*
 * Read-only per-object values: an unsigned experience threshold, durability and health, effect
 * size both per axis and as a Vector3, a sub-object id, visibility range and angle, rotate speed
 * and wait time.
 */
using UnityEngine;

public interface IFieldObjectPerfParams
{
    uint NecessaryExp               { get; }
    float Durability                { get; }
    float MaxHealth                 { get; }
    float EffectSizeParamX          { get; }
    float EffectSizeParamY          { get; }
    float EffectSizeParamZ          { get; }
    Vector3 EffectSizeParam         { get; }
    int SubObjectId                 { get; }
    float VisibilityRange           { get; }
    float VisibilityAngle           { get; }
    float RotateSpeed               { get; }
    float WaitTime                  { get; }
}
