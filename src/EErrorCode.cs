/// <summary>
/// Reply status shared by the customize replies: NONE is their SUCCESS (0).
/// </summary>
public static class EErrorCode
{
	public const int NONE = 0;
}
