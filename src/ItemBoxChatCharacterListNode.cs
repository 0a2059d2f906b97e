/*
 * Draws one character row: the character's name and a background picture chosen by the character's
 * type.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemBoxChatCharacterListNode : AUIScrollNodeBase<IUserCharacterData> {
    [SerializeField]
    private Text Name;
    [SerializeField]
    private CharaStoryImage BackImage;

    /// <summary>
    /// Passes through the sprite the background image currently holds, which may be stale if the
    /// image was hidden.
    /// </summary>
    public Sprite SetSprite {
        get {
            return BackImage.SetSprite;
        }
    }

    public override void ChangeData(int dataId, IUserCharacterData data) {
        base.ChangeData(dataId, data);
        UpdateData();
    }

    public override void UpdateData() {
        // Rows without data or without a definition are hidden rather than drawn.
        if(CacheData == null || CacheData.Def == null) {
            this.gameObject.SetActive(false);
            return;
        }
        Name.ValidAction((txt) => {
            txt.text = CacheData.Def.Name;
        });
        BackImage.SetImage(CacheData.Def.CharaType);
        base.UpdateData();
    }
}
