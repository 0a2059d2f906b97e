/*
 * Shows a character's picture by looking up the inspector-filled pairs of character and sprite,
 * and hides the image when no sprite is found.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharaStoryImage : MonoBehaviour {

    [SerializeField]
    private Image TargetImage;

    [SerializeField]
    private List<SpriteSet> spriteList;

    /// <summary>
    /// Returns whatever sprite the image currently holds; hiding the image does not clear it, so
    /// this can be a sprite from an earlier call.
    /// </summary>
    public Sprite SetSprite {
        get {
            return TargetImage.sprite;
        }
    }

    public void SetImage(ECharacter charaType) {
        Sprite sprite = null;
        // The first pair for the character wins and later duplicates are ignored; a matching pair
        // with a null sprite hides the image just like a missing pair.
        foreach(var set in spriteList) {
            if (set.type == charaType) {
                sprite = set.sprite;
                break;
            }
        }
        if (sprite == null) {
            TargetImage.gameObject.SetActive(false);
            return;
        }
        TargetImage.gameObject.SetActive(true);
        TargetImage.sprite = sprite;
    }

    [Serializable]
    private class SpriteSet {
        public ECharacter type;
        public Sprite sprite;
    }

}
