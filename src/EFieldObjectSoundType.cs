/// <summary>
/// Field object sound types; only None (zero) exists.
/// </summary>
public enum EFieldObjectSoundType
{
	None = 0,
}
