/// <summary>
/// 衣装の装備対象 (CHARACTER: only the def's EquippableChara)
/// </summary>
public enum EForClothes
{
	ALL = 0,
	MAN,
	WOMAN,
	CHARACTER,
}
