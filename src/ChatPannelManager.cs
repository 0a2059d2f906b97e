/*
 * Shows and hides a shared loading-error panel, reachable through the static instance set in Awake
 * and cleared on destroy only while it still points at this object. Showing sets the text,
 * activates the panel and plays Open on layer 0; hiding plays Close and deactivates the panel
 * after closePannelPeriod seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChatPannelManager : MonoBehaviour
{
    [SerializeField] private GlobalChatPannelController globalChatPannelController;
    [SerializeField] private ClanChatPannelController clanChatPannelController;

    [SerializeField] private Animator warningPannelAnimator;
    [SerializeField] private GameObject LoadingErrorPannel;
    [SerializeField] private Text loadingErrorText;

    [SerializeField] private float closePannelPeriod;

    public static ChatPannelManager instance;

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    public void showErrorMessage(string errorMessage)
    {
        loadingErrorText.text = errorMessage;
        LoadingErrorPannel.SetActive(true);
        warningPannelAnimator.Play("Open", 0);
    }

    public void hideErrorMessage()
    {
        warningPannelAnimator.Play("Close");
        StartCoroutine(hidePannelDelay(LoadingErrorPannel));
    }

    private IEnumerator hidePannelDelay(GameObject target)
    {
        // The pending deactivation is never cancelled, so an error shown during this wait is still
        // hidden when the wait ends.
        yield return new WaitForSeconds(closePannelPeriod);
        target.SetActive(false);
    }
}
