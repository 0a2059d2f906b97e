/*
 * Holds a story type and exposes the sprite of its background image, for one story button on the
 * top panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoryTopPanelNode : MonoBehaviour {

    /// <summary>
    /// 背景画像
    /// </summary>
    [SerializeField]
    private Image BackImage;
    /// <summary>
    /// 背景画像
    /// </summary>
    public Sprite ImageSprite {
        get {
            return BackImage.sprite;
        }
    }
    public EStoryType storyType;
}
