/// <summary>
/// Unlock rule made of a condition enum and an integer value.
/// </summary>
public interface IUnlock
{
    EUnlockCondition Condition { get; }
    int Value { get; }
}
