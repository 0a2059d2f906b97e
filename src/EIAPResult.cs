/// <summary>
/// Result of CIAPManager.Buy.
/// </summary>
public enum EIAPResult
{
    Success,
    Failure,
}
