/*
 * Shows the clan message board. reloadMessages requests the board, and createNewMessage posts the
 * input text through the same PBClanBoard request; both responses go to OnSuccessLoad, so a
 * successful post also redraws the list. On success the handler destroys the existing entries and
 * instantiates one prefab per message, picking the local-player prefab by comparing user ids.
 * messageControllerList stays null until the first successful load, which keeps Update from
 * showing the empty-board notice before then.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ClanChatPannelController : MonoBehaviour
{
    [SerializeField] private Transform chatContentNode;
    [SerializeField] private GameObject otherPlayerClanChatPrefab;
    [SerializeField] private GameObject playerClanlChatPrefab;
    [SerializeField] private GameObject clanChatRoot;
    [SerializeField] private GameObject noMessageFound;
    [SerializeField] private Image clanLogo;
    [SerializeField] private Text clanNameText;
    [SerializeField] private InputField messageInputField;
    [SerializeField] private GameObject rootTabButton;
    private List<ChatMessageDetailsController> messageControllerList;

    // Use this for initialization
    private void Start()
    {
        reloadMessages();
    }

    private void Update()
    {
        if (messageControllerList == null) return;
        noMessageFound.SetActive(messageControllerList.Count == 0);
    }

    public void reloadMessages()
    {
        Debug.Log("Remember to show loading layer");
        var pb = new Pb.PBClanBoard();
        // Unlike in createNewMessage, no Message or UserId is set on this request.
        pb.ShownMessageNumbers = 0;
        StartCoroutine(PBBaseHelper.requestCoroutine(pb, this, OnSuccessLoad, OnFail));
    }

    protected void OnFail()
    {
        Debug.Log("========================= loadClanMessage Succeed =====================  failed");
    }

    protected void OnSuccessLoad(object obj)
    {
        var resp = obj as Pb.PBClanBoardResp;
        Debug.Log("========================= loadClanMessage Succeed ===================== " + resp.status);

        // NG-word and length errors show a message, and FAILURE does nothing; both leave the
        // current entries in place. SUCCESS and any other status rebuild the list.
        switch (resp.status)
        {
            case Pb.PBClanBoardResp.Status.ERROR_NG_WORD_MATCH:
                // NG ワードが使用されています。
                ChatPannelManager.instance.showErrorMessage("NG ワードが使用されています");
                break;

            case Pb.PBClanBoardResp.Status.ERROR_MESSAGE_MAX_SIZE:
                // 文字の制限を超えました
                ChatPannelManager.instance.showErrorMessage("文字の制限を超えました");
                break;

            case Pb.PBClanBoardResp.Status.FAILURE:
                break;

            case Pb.PBClanBoardResp.Status.SUCCESS:
            default:
                removeAllMessagesContents();
                messageControllerList = new List<ChatMessageDetailsController>();

                var localPlayerId = CNetworkManager.GetLongUserId(CMonoSingleton<CSaveDataManager>.Instance.UserData.UserId);

                for (var i = 0; i < resp.ClanBoardMessages.Count; i++)
                {
                    var message = resp.ClanBoardMessages[i].Message;
                    var userName = resp.ClanBoardMessages[i].Name;
                    // SendDate is read as UTC ticks; the ToString below formats it with the
                    // current culture without converting it to local time.
                    var sendTime = new DateTime(resp.ClanBoardMessages[i].SendDate, DateTimeKind.Utc);
                    var playerUserId = resp.ClanBoardMessages[i].UserId;
                    var characterId = (int)resp.ClanBoardMessages[i].CharacterId;
                    var convertedCharId = CMonoSingleton<CResourceManager>.Instance.DB.CharacterTypeToId((ECharacter)characterId);
                    var characterDef = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(convertedCharId);
                    var moonblockCharacterIcon = Resources.Load<Sprite>(characterDef.IconMbResPath);
                    ChatUIDetails details = new ChatUIDetails(userName, message, sendTime.ToString());
                    instantiateChatContentObject(details, playerUserId == localPlayerId);
                }
                break;
        }
    }

    public void createNewMessage()
    {
        // Only an exactly empty string is rejected; whitespace-only text is still sent.
        var checkValid = messageInputField.text != string.Empty;
        if(!checkValid)
        {
            Debug.Log("Haha lamp message");
            return;
        }

        var pb = new Pb.PBClanBoard();
        pb.Message = messageInputField.text;
        pb.ShownMessageNumbers = 0;
        pb.UserId = CNetworkManager.GetLongUserId(CMonoSingleton<CSaveDataManager>.Instance.UserData.UserId);
        StartCoroutine(PBBaseHelper.requestCoroutine(pb, this, OnSuccessLoad, OnFail));
        // The field is cleared as soon as the request starts, before any response, so text the
        // server rejects for an NG word or length is not kept in the field.
        messageInputField.text = string.Empty;
    }

    public void instantiateChatContentObject(ChatUIDetails details, bool isLocalPlayer)
    {
        GameObject targetMessageContent = isLocalPlayer ? playerClanlChatPrefab : otherPlayerClanChatPrefab;

        GameObject instantiated = Instantiate(targetMessageContent);
        // Passing false keeps the prefab's local layout values instead of preserving its world
        // position under the new parent.
        instantiated.transform.SetParent(chatContentNode, false);
        // Each new entry moves to the front, so the last message in the response ends up first
        // under chatContentNode.
        instantiated.transform.SetAsFirstSibling();

        ChatMessageDetailsController controller = instantiated.GetComponent<ChatMessageDetailsController>();
        controller.setDetails(details);
        // Requires messageControllerList to exist; OnSuccessLoad creates it before calling this.
        messageControllerList.Add(controller);
    }

    private void removeAllMessagesContents()
    {
        if (messageControllerList == null) return;
        foreach (var it in messageControllerList)
        {
            Destroy(it.gameObject);
        }

        messageControllerList.Clear();
    }
}
