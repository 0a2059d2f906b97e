/*
 * Detail panel for one boost item; Open fills in the name, icon, owned count and description, and
 * closes the panel instead when the data or its definition is missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemBoxBoostItemStatusPanel : MonoBehaviour {

    [SerializeField]
    private Text Name;

    [SerializeField]
    private Image PreviewImage;

    [SerializeField]
    private Text Count;

    [SerializeField]
    private Text Description;

    public void Open(ItemBoxBoostItemListData data) {
        if(data == null || data.Def == null) {
            Close();
            return;
        }
        this.gameObject.SetActive(true);
        Name.text = data.Def.Name;
        CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(data.Def.IconResPath, PreviewImage, true);
        // An owned count of 4 shows as "所持数：4".
        Count.text = "所持数：" + data.Count.ToString();
        Description.text = data.Def.Description;
    }

    public void Close() {
        this.gameObject.SetActive(false);
    }
}
