/*
 * Handles a rematch vote over Photon. A click sends one RPC to every client and opens the waiting
 * window. Each client counts the requests it receives and moves to MatchingScene once the count
 * reaches the expected number of players.
 */
using System.Linq;
using Photon;
using UnityEngine;
using UnityEngine.EventSystems;

public class ResultRematchButtonController : PunBehaviour, IPointerClickHandler
{
    [SerializeField] ResultSceneManager manager;

    [SerializeField] WaitForRematchWindowController rematchWindow;

    /// <summary>
    /// Requests received on this client, including its own, since the RPC targets all clients.
    /// </summary>
    int Count = 0;
    /// <summary>
    /// Keeps each client from sending more than one request.
    /// </summary>
    bool sent = false;
    /// <summary>
    /// Defaults to 1, so without SetPlayerNumbers a single request moves the scene.
    /// </summary>
    private int playerNumbers = 1;

    public void SetPlayerNumbers(int numbers)
    {
        playerNumbers = numbers;
        rematchWindow.SetPlayerNumbers(numbers);
    }

    public void OnPointerClick(PointerEventData eve)
    {
        Rematch();
        rematchWindow.gameObject.SetActive(true);
    }

    [PunRPC]
    void SendRematchRequest(PhotonMessageInfo info)
    {
        Count++;
        if (Count < playerNumbers)
            return;

        manager.MoveToScene("MatchingScene");
    }

    void Rematch()
    {
        if (sent == true)
            return;

        photonView.RPC("SendRematchRequest", PhotonTargets.All);

        sent = true;
    }
}
