/*
 * Fills one reward thumbnail from a Hashtable with an icon, a name, a rarity marker and a weapon
 * category icon. There are two sets of rarity markers, and the presence of a "weapon_type" key
 * decides which set is used, with indexing that differs by one. CGacha_ThumbnailBinder sets the
 * background sprites and wires up the exposed Button.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CGacha_Thumbnail : MonoBehaviour {

	[SerializeField] private Image m_backgroundImage = null;
	[SerializeField] private Image m_backgroundPressedImage = null;
	[SerializeField] private Image m_ImageObject = null;
	[SerializeField] private Text m_WeaponName = null;
	[SerializeField] private GameObject[] m_RareObject = new GameObject[6];
	[SerializeField] private GameObject[] m_WeaponRareObject = new GameObject[6];
	[SerializeField] private Button thumnailButton = null;
	[SerializeField] private Image WeaponCategory = null;

    public Button Button{
        get{return thumnailButton;}
    }

	/// <summary>
	/// Both background images must be assigned, since neither is null-checked here.
	/// </summary>
	public void SetBackground(Sprite normal, Sprite pressed) {
		m_backgroundImage.sprite = normal;
		m_backgroundPressedImage.sprite = pressed;
	}

	public void SetData(Hashtable data) {
		if(data.ContainsKey("item_icon") && m_ImageObject != null) {
			m_ImageObject.sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(data["item_icon"].ToString());
		}

		if(data.ContainsKey("item_name") && m_WeaponName != null) {
			m_WeaponName.text = data["item_name"].ToString();
		}

		// Every marker in both sets is hidden first, so a reused thumbnail keeps no marker from
		// its earlier data.
		foreach(GameObject go in m_WeaponRareObject) {
			if(go != null) {
				go.SetActive(false);
			}
		}
		
		foreach(GameObject go in m_RareObject) {
			if(go != null) {
				go.SetActive(false);
			}
		}

		if(data.ContainsKey("rare")) {
			int Idx = (int)data["rare"];
			if(data.ContainsKey("weapon_type")){
				// Weapon markers are one-based, so rare 3 lights index 2 and rare 0 lights none.
				// Other markers are zero-based, so rare 3 lights index 3. A rarity outside the
				// array range lights no marker.
				for(int i=0;i<m_WeaponRareObject.Length;++i){
					if(m_WeaponRareObject[i]!=null){
						m_WeaponRareObject[i].SetActive(i==(Idx-1));
					}
				}
			}else{
				for(int i=0;i<m_RareObject.Length;++i){
					if(m_RareObject[i]!=null){
						m_RareObject[i].SetActive(i==(Idx));
					}
				}
			}
		}

		{
			Sprite icon = null;
			// The category icon is shown only when "weapon_type" is present and IconPool holds a
			// sprite for it, and it is hidden otherwise.
			if(data.ContainsKey("weapon_type")){
				EWeaponType wp_type = (EWeaponType)data["weapon_type"];
				if(IconPool.instance.weaponIcon.ContainsKey(wp_type)){
					icon = IconPool.instance.weaponIcon[wp_type];
				}
			}
			if(WeaponCategory!=null){
				if(icon!=null){
					WeaponCategory.sprite = icon;
					WeaponCategory.gameObject.SetActive(true);
				}else{
					WeaponCategory.gameObject.SetActive(false);
				}
			}
		}
	}

}
