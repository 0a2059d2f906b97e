/*
 * Shows one boost item slot by switching between its filled and empty views; SetData fills it from
 * a definition and starts an async icon load, while ClearData empties it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CUIBoostSelectSlot : MonoBehaviour {
	public int BoostItemID { get; private set; }

    IBoostItemDef mDef;
	public GameObject HasData;
	public GameObject NoData;
	public Image img;
    public Text Name;

	public bool IsSet
	{
		get{ return mDef != null;}
	}

	void Awake(){
		ClearData ();
	}

	public void SetData(IBoostItemDef def){
        HasData.gameObject.SetActive(true);
        NoData.gameObject.SetActive(false);
        Name.text = string.Empty;

        mDef = def;
        BoostItemID = def.Id;

        CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(def.IconResPath, img);
	}

    public void ClearData() {
        HasData.gameObject.SetActive(false);
        NoData.gameObject.SetActive(true);

        mDef = null;
		// -1 marks an empty slot for the id comparison in OnClickSetBoostItemList.
		BoostItemID = -1;
	}
}
