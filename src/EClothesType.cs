/// <summary>
/// 衣装の種類 (the romaji names are the costume menu's aliases of the same values)
/// </summary>
public enum EClothesType
{
	None			= 0,
	CasualDress		= 1,	// 私服
	SchoolUniform	= 2,	// 制服
	CombatUniform	= 3,	// 軍服

	shihuku			= CasualDress,
	seihuku			= SchoolUniform,
	gunpuku			= CombatUniform,
}
