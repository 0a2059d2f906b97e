/// <summary>
/// Game field types; Building is the only value and zero.
/// </summary>
public enum EGameFieldType
{
	Building = 0,
}
