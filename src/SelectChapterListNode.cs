/*
 * Scroll node that paints one chapter entry: title and subtitle text, then either a main-story
 * background chosen by page id, or a character image looked up from the character definition.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectChapterListNode : AUIScrollNodeBase<SelectChapterListData>
{
    [SerializeField] Text TitleText;
    [SerializeField] Text SubText;
    [SerializeField] Image BackImage;
    [SerializeField] List<Sprite> MainStoryBackImageList;
    [SerializeField] CharaStoryImage CharaImage;
	/// <summary>
	/// SelectStoryWindow passes this sprite on as the category image when it opens the story list.
	/// </summary>
	public Sprite BackImageSprite { get { return BackImage.sprite; } }

    public override void ChangeData(int dataId, SelectChapterListData data)
    {
        base.ChangeData(dataId, data);
        UpdateData();
    }

    public override void UpdateData()
    {
        if (CacheData == null) return;

        if(TitleText != null)
        {
            TitleText.text = CacheData.ChapterName;
        }

        if (SubText != null)
        {
            SubText.text = CacheData.SubTitle;
        }

        if (CacheData.storyType == EStoryType.Main)
        {
            // PageId 1 maps to the first sprite; a PageId past the list length reuses the last
            // sprite, and 0 or below uses the first.
            int storyId = Mathf.Clamp(CacheData.PageId - 1, 0, MainStoryBackImageList.Count-1);
            BackImage.sprite = MainStoryBackImageList[storyId];
        }
        else
        {
            int charaId = CacheData.CharacterId;

            var icDef = CResourceManager.Instance.DB.GetCharacterDef(charaId);
            // A character id with no definition falls back to the Unknown image.
            if (icDef != null)
            {
                var echaraId = icDef.CharaType;
                CharaImage.SetImage(echaraId);
            }
            else
            {
                CharaImage.SetImage(ECharacter.Unknown);
            }
        }

        // The base update runs only after this node's own fields are filled.
        base.UpdateData();
    }
    
}
