/*
 * Scene-wide holder of inspector-set sprites for classes, weapons, player ranks and top-three
 * rankings. Awake publishes the component through the static instance and builds lookup
 * dictionaries from the lists. OnDestroy clears instance, so callers must check it for null. Item
 * icons are resolved through the material definition's usable weapon type, with a fallback sprite.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ClassIcon
{
	public EClass characterClass;

	public Sprite icon;
}

[System.Serializable]
public class WeaponIcon
{
	public EWeaponType weaponType;

	public Sprite icon;
}

public class IconPool : MonoBehaviour
{
	/// <summary>
	/// AssaultRifle through GrenadeLauncher take the values 1 to 7, and Etc is set apart at 100.
	/// </summary>
	private enum EWeaponConvertType
	{
		Unknown = 0,
		AssaultRifle,
		SubmachineGun,
		Shotgun,
		SniperRifle,
		Handgun,
		RocketLauncher,

		GrenadeLauncher,
		
		Etc = 100,
	}

	/// <summary>
	/// Set in Awake and cleared in OnDestroy; a later IconPool overwrites it.
	/// </summary>
	public static IconPool instance;
	
	[SerializeField] private List<ClassIcon> classIconList = new List<ClassIcon>();

	[SerializeField] List<ClassIcon> classIconDetailsList = new List<ClassIcon>();

	public Dictionary<EClass, Sprite> classIcon { get; private set; }
	public Dictionary<EClass, Sprite> classIconDetails { get; private set; }

	public Dictionary<EWeaponType, Sprite> weaponIcon { get; private set; }

	[SerializeField] private List<WeaponIcon> weaponIconList = new List<WeaponIcon>();
	
	[SerializeField] private List<Sprite> PlayerRankIconList = new List<Sprite>();

	public int PlayerRankIconCount
	{
		get { return PlayerRankIconList.Count; }
	}
	
    [Space]
    [Header( "RankRanking" )]
    [SerializeField] private List<Sprite> topThreeRankingIconList = new List<Sprite>();
    [SerializeField] private Sprite selfRankRankingEntryBackground = null;
    [SerializeField] private Sprite othersRankRankingEntryBackground = null;

    public Sprite noneWeaponIcon
	{
		get
		{
			return _noneWeaponIcon;
		}
	}
	[Space(10.0f)]
	[SerializeField] private Sprite _noneWeaponIcon;

	void Awake()
	{
		instance = this;
		initClassIcon();
		initWeaponIcon();
	}

	void OnDestroy()
	{
		instance = null;
	}
	
	void Start ()
	{

	}

	void initClassIcon()
	{
		classIcon = new Dictionary<EClass, Sprite>();
		classIconDetails = new Dictionary<EClass, Sprite>();

		// Dictionary.Add throws ArgumentException on a repeated class, so each class may appear
		// once per list.
		for (int i = 0; i < classIconList.Count; i++)
		{
			classIcon.Add(classIconList[i].characterClass, classIconList[i].icon);
		}

		for (int i = 0; i < classIconDetailsList.Count; i++)
		{
			classIconDetails.Add(classIconDetailsList[i].characterClass, classIconDetailsList[i].icon);
		}

	}

	void initWeaponIcon()
	{
		weaponIcon = new Dictionary<EWeaponType, Sprite>();

		for (int i = 0; i < weaponIconList.Count; i++)
		{
			// The same rule holds for weapon types: a duplicate in weaponIconList throws during
			// Awake.
			weaponIcon.Add(weaponIconList[i].weaponType, weaponIconList[i].icon);
		}

	}

	public Sprite ConvertItemIDToIcon(int inMaterialID)
	{
		// An unknown material ID and a weapon type without an entry both yield the none-weapon
		// sprite.
		IMaterialDef Def = CMonoSingleton<CResourceManager>.Instance.DB.GetMaterialDef(inMaterialID);
		if (Def == null)
		{
			return _noneWeaponIcon;
		}

		if (weaponIcon.ContainsKey(Def.UsableWeaponType))
		{
			return weaponIcon[Def.UsableWeaponType];
		}
		return _noneWeaponIcon;

	}
	
	public Sprite GetPlayerRankImage(int playerRank)
	{
		// playerRank is a zero-based index with no bounds check, so a value outside 0 to
		// PlayerRankIconCount - 1 throws ArgumentOutOfRangeException.
		return PlayerRankIconList[playerRank];
	}

    public Sprite GetRankingIconImage( int ranking )
    {
        // Ranking is one-based: with three icons, 1 returns element 0 and 3 returns element 2,
        // while 0, negatives or 4 return null.
        if ( ranking < 1 || ranking > topThreeRankingIconList.Count ) return null;
        return topThreeRankingIconList[ ranking - 1 ];
    }

    public Sprite GetRankingEntryBackground( bool isSelf )
    {
        return isSelf ? selfRankRankingEntryBackground : othersRankRankingEntryBackground;
    }

}
