/*
 * Scroll node showing a story's name and chapter-number label, and toggling the pickup and clear
 * markers from its bound data. The clear state is queried live on each update.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectStoryListNode : AUIScrollNodeBase<SelectStoryListData>
{
    [SerializeField] Text TitleText;
    [SerializeField] Text SubText;
    [SerializeField] GameObject PickUpImage;
    [SerializeField] GameObject ClearImage;

    public override void ChangeData(int dataId, SelectStoryListData data)
    {
        base.ChangeData(dataId, data);
        UpdateData();
    }

    public override void UpdateData()
    {
        // A node with no bound data is left unchanged.
        if (CacheData == null) return;

        TitleText.text = CacheData.Def.Name;
        PickUpImage.SetActive(CacheData.isPickuped);
        SubText.text = CacheData.ChapterNumberText;
        ClearImage.SetActive(CacheData.IsClear);
        base.UpdateData();
    }
    
}
