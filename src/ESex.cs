/// <summary>
/// Character sex; None is zero, so a default-initialized ESex reads as None.
/// </summary>
public enum ESex
{
    None,
    Female,
    Male,
}
