/*
 * Matching lobby view that fills the team slots from the members of the current room each frame.
 * It also switches between the waiting group and the main group as the player enters or leaves a
 * room.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CUIMatching2 : MonoBehaviour
{
    [System.Serializable]
    public class CButtons
    {
        public Button OpenRoom;
        public Button PartyChat;
        public Button Invite;
        public Button Sortie;
    }
    
    public int SelectedCharaIndex;
    public GameObject MainGroup;
    public GameObject WaitGroup;
    public UISubWindow SelectCharaWindow;

    public GameObject ActiveGroup;

    public List<CUIMatchingSlot> Slots;

    public CButtons Buttons;
    public UIList SelectCharacterList;

    void Awake()
    {
        // The main group starts invisible at alpha 0 for its later fade-in; ActiveGroup records
        // which group is shown or fading in.
        MainGroup.GetComponent<CanvasGroup>().alpha = 0f;
        MainGroup.SetActive(false);
        WaitGroup.gameObject.SetActive(true);
        ActiveGroup = WaitGroup;
    }

    private void Update()
    {
        if ( CNetworkManager.Instance == null )
            return;
        
        // Members whose TeamPlayerIndex is out of range are ignored. Example: with 4 slots and
        // members at 0 and 2, slots 1 and 3 are cleared with null.
        bool[] filled = new bool[this.Slots.Count];
        CNetworkManager.Instance.ForEachURD(urd =>
        {
            if ( urd.TeamPlayerIndex >= 0 && urd.TeamPlayerIndex < this.Slots.Count )
            {
                this.Slots[ urd.TeamPlayerIndex ].SetUserData( urd );
                filled[ urd.TeamPlayerIndex ] = true;
            }

            return true;
        },
        includeSelf: true,
        onlyMemberInMyRoom: true);

        for (int i = 0; i < filled.Length; i++)
        {
            if (!filled[i])
                this.Slots[i].SetUserData(null);
        }

        if (CNetworkManager.Instance.IsInRoom && ActiveGroup != MainGroup)
        {
            // ActiveGroup is switched at once, so the fade starts only one time rather than every
            // frame while it runs.
            ActiveGroup = MainGroup;

            WaitGroup.transform.FadeOut(() => MainGroup.transform.FadeIn());
        }

        if (!CNetworkManager.Instance.IsInRoom && ActiveGroup != WaitGroup)
        {
            ActiveGroup = WaitGroup;

            MainGroup.transform.FadeOut(() => WaitGroup.transform.FadeIn());
        }
    }
}
