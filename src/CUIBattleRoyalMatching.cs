/*
 * Holds the battle-royal matching screen's buttons, canvas groups, texts and per-slot player
 * placeholders, and offers small setters that the matching controller calls. ShowGroup fades out
 * the current group and then fades in the new one. The player list fades in alongside the wait
 * group and fades out when item select is chosen.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CUIBattleRoyalMatching : MonoBehaviour
{
    [Serializable]
    public class MyButtons
    {
        public Button Ready;
        public TemplateButtonController CancelMatching;
    }

    [Serializable]

    public class MyCanvasGroups
    {
        public CanvasGroup ItemSelect;
        public CanvasGroup MatchingWait;
        public CanvasGroup PlayerList;
    }

    [Serializable]
    public class OtherPlayerObject
    {
        [SerializeField]
        GameObject humanImage;

        [SerializeField]
        GameObject waitObject;

        public void SetActive(bool flg)
        {
            // The human image and the wait object are always shown opposite to each other.
            humanImage.SetActive(flg);
            waitObject.SetActive(!flg);
        }
    }

    public MyButtons Buttons;
    public MyCanvasGroups CanvasGroups;
    public Text waitingCurrentPlayers;
    public Text CountUpText;
    public Text MatchingText;
    public GameObject DotTextObject;

    [SerializeField]
    List<OtherPlayerObject> HumanObject;

    CanvasGroup currentGroup;

    void Awake()
    {
        currentGroup = CanvasGroups.ItemSelect;
    }

    public void ShowGroup(CanvasGroup group)
    {
        // currentGroup changes only inside the fade-out callback, after the new group has started
        // fading in.
        currentGroup.transform.FadeOut(() =>
        {
            group.transform.FadeIn();
            currentGroup = group;
            if (group == CanvasGroups.MatchingWait)
            {
                CanvasGroups.PlayerList.transform.FadeIn();
            }
        });
        if (group == CanvasGroups.ItemSelect)
        {
            CanvasGroups.PlayerList.transform.FadeOut();
        }
    }

    public void SetCancelButtonActive(bool isActive)
    {
        Buttons.CancelMatching.interactable = isActive;
    }

    /// <summary>
    /// プレイヤーの人数表示
    /// </summary>
    /// <param name="playerCount"></param>
    public void SetPlayerCount(int playerCount)
    {
        for (int i = 0; i < HumanObject.Count; i++)
        {
            // Empty slots in the list are skipped.
            if (HumanObject[i] == null) continue;
            // Slot i shows a player when i < playerCount-1, because the local player has no slot. Example:
            // playerCount 3 fills slots 0 and 1.
            HumanObject[i].SetActive( i < (playerCount - 1));
        }
    }

    public void SetTimeText(float t)
    {
        // Shows whole seconds, truncated: 12.9 displays as "12".
        CountUpText.text = ((int)t).ToString();
    }

    public void ReadyText(bool isReady){
        // The dot animation object is shown only while still matching.
        MatchingText.text = isReady ? "まもなく戦闘が開始します" : "マッチング中";
        DotTextObject.SetActive(!isReady);
    }
}
