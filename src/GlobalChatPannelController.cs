/*
 * Drives a global chat panel with two views: a list of topics and the messages of one chosen
 * topic. Every action (load, refresh, search, new topic, new message) builds a protobuf request
 * and runs it through PBBaseHelper.requestCoroutine. Topic responses all go to OnSuccessLoadTopic
 * and message responses to OnSuccessLoadMessage, and each of these destroys the old rows and
 * rebuilds them from the response. Two pieces of state are shared: the search keyword decides how
 * topic titles are highlighted, and the static currentSelectedTopicDetails tells message requests
 * which topic to use, so a topic must be selected before messages are loaded or posted.
 */
using Pb;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GlobalChatPannelController : MonoBehaviour
{
    [SerializeField]
    Transform globalChatTopicNode;

    [SerializeField]
    Transform globalChatContentNode;

    [SerializeField]
    GameObject topicPrefab;

    [SerializeField]
    GameObject otherPlayerGlobalChatPrefab;

    [SerializeField]
    GameObject playerGlobalChatPrefab;

    [SerializeField]
    GameObject noTopicFound;

    [SerializeField]
    GameObject globalTopicObject;

    [SerializeField]
    GameObject globalContentObject;

    [SerializeField]
    Text topicTitle;

    [SerializeField]
    InputField messageInputField;

    [SerializeField]
    InputField newTopicInputField;

    [SerializeField]
    InputField searchTopicInputField;

    [SerializeField]
    GameObject backButton;

    [SerializeField]
    GameObject searchField;

    [SerializeField]
    GameObject searchButton;

    [SerializeField]
    TabManager tabManager;

    [SerializeField]
    TemplateButtonController refreshTopicListButton;

    /// <summary>
    /// Tracks the spawned topic rows so removeAllTopicContents can destroy them; Update also reads
    /// its count to decide whether to show the empty-state object.
    /// </summary>
    List<GlobalChatTopicDetailsController> topicDetailControllerList = new List<GlobalChatTopicDetailsController>();

    List<ChatMessageDetailsController> messageControllerList = new List<ChatMessageDetailsController>();

    /// <summary>
    /// Keyword of the active search, empty when the full list is shown. searchKeywordRichText reads
    /// it while rows are built, so it must be set before the response arrives.
    /// </summary>
    string searchingKeyword;

    /// <summary>
    /// Static, so every instance of this panel shares it; being a struct, it holds topicID 0 until
    /// a topic is selected.
    /// </summary>
    public static GlobalChatTopicDetails currentSelectedTopicDetails;

    // Use this for initialization
    void Start()
    {
        // Loads the first topic list and also resets the search controls, through reloadTopic.
        reloadTopic();
        refreshTopicListButton.onClick.AddListener(OnClickRefreshTopicListButton);
    }

    // Update is called once per frame
    void Update()
    {
        if (topicDetailControllerList == null)
        {
            return;
        }

        // Runs every frame, so the empty-state object follows the list as soon as rows are added
        // or cleared.
        noTopicFound.SetActive(topicDetailControllerList.Count == 0);
    }

    /// <summary>
    /// Clears the old data and reload
    /// </summary>
	public void reloadTopic()
    {
        backButton.SetActive(false);
        searchField.SetActive(true);
        searchButton.SetActive(true);
        // Clearing the keyword here turns off highlighting for the rows this request returns.
        searchingKeyword = string.Empty;

        PBGlobalTopicList requestContent = new PBGlobalTopicList();
        requestContent.ShownTopicNumbers = 0;
        StartCoroutine(PBBaseHelper.requestCoroutine(requestContent, this, OnSuccessLoadTopic, loadFail, 0.1f));
    }

    public void OnClickRefreshTopicListButton()
    {
        // Disabled until a load finishes; loadFail and OnSuccessLoadTopic turn it back on, for
        // error statuses too.
        refreshTopicListButton.interactable = false;
        // Unlike reloadTopic, this leaves searchingKeyword and the search controls alone, so
        // titles that matched an earlier search stay highlighted after a refresh.
        PBGlobalTopicList requestContent = new PBGlobalTopicList();
        StartCoroutine(PBBaseHelper.requestCoroutine(requestContent, this, OnSuccessLoadTopic, loadFail, 0.1f));
    }

    protected void loadFail()
    {
        // This is the failure callback for topic and message requests alike, so a failed message
        // load also re-enables the refresh button.
        ChatPannelManager.instance.showErrorMessage("ロード失敗しました");
        refreshTopicListButton.interactable = true;
    }

    protected void OnSuccessLoadTopic(object obj)
    {
        PBGlobalTopicListResp resParam = obj as PBGlobalTopicListResp;
        refreshTopicListButton.interactable = true;
        // Only these three statuses abort. Any other status falls through and rebuilds the list,
        // and when an error is shown the old rows are kept.
        switch (resParam.status)
        {
            case PBGlobalTopicListResp.Status.FAILURE:
                {
                    ChatPannelManager.instance.showErrorMessage("ロード失敗しました");
                    return;
                }

            case PBGlobalTopicListResp.Status.ERROR_NG_WORD_MATCH:
                {
                    ChatPannelManager.instance.showErrorMessage("NG ワードが使用されています");
                    return;
                }

            case PBGlobalTopicListResp.Status.ERROR_MESSAGE_MAX_SIZE:
                {
                    ChatPannelManager.instance.showErrorMessage("文字の制限を超えました");
                    return;
                }
        }

        removeAllTopicContents();

        for (int i = 0; i < resParam.GlobalTopics.Count; i++)
        {
            int commentCount = resParam.GlobalTopics[i].CommentNumber;
            // The long is read as UTC ticks, and then the local zone's UTC offset at the current
            // moment is added; with a +9 hour offset, 23:30 UTC shows as 08:30 on the next day.
            DateTime dateTime = new DateTime(resParam.GlobalTopics[i].LastCommentDate, DateTimeKind.Utc);
            System.TimeZone currentTimeZone = System.TimeZone.CurrentTimeZone;
            System.TimeSpan dt = currentTimeZone.GetUtcOffset(System.DateTime.Now);
            dateTime += dt;
            string title = resParam.GlobalTopics[i].TopicName;
            // The highlighted title is what goes into the details, so the header that
            // OnSelectedTopic sets shows the same rich-text markup.
            title = searchKeywordRichText(title);
            long topicIdentify = resParam.GlobalTopics[i].TopicId;
            GlobalChatTopicDetails details = new GlobalChatTopicDetails(title, commentCount, dateTime.ToString("yyyy/MM/dd HH:mm"), topicIdentify);
            instantiatTopicObject(details);
        }

        refreshTopicListButton.interactable = true;
    }

    public void reloadMessageInTopic()
    {
        // A fresh list is made before the request. The old rows stay until OnSuccessLoadMessage
        // removes them by walking the content node's children.
        messageControllerList = new List<ChatMessageDetailsController>();

        PBGlobalBoard requestContent = new PBGlobalBoard();
        requestContent.ShownMessageNumbers = 0;
        // Needs OnSelectedTopic to have run first; otherwise the default topicID of 0 is sent.
        requestContent.TopicId = currentSelectedTopicDetails.topicID;
        StartCoroutine(PBBaseHelper.requestCoroutine(requestContent, this, OnSuccessLoadMessage, loadFail, 0.1f));
    }

    protected void OnSuccessLoadMessage(object obj)
    {
        PBGlobalBoardResp resParam = obj as PBGlobalBoardResp;
        switch (resParam.status)
        {
            case PBGlobalBoardResp.Status.FAILURE:
                {
                    ChatPannelManager.instance.showErrorMessage("ロード失敗しました");
                    return;
                }

            case PBGlobalBoardResp.Status.ERROR_NG_WORD_MATCH:
                {
                    ChatPannelManager.instance.showErrorMessage("NG ワードが使用されています");
                    return;
                }

            case PBGlobalBoardResp.Status.ERROR_MESSAGE_MAX_SIZE:
                {
                    ChatPannelManager.instance.showErrorMessage("文字の制限を超えました");
                    return;
                }
        }

        removeAllMessageContents();

        // The local user's numeric id, compared with each message's UserId to choose which prefab
        // renders that message.
        long playerId = CNetworkManager.GetLongUserId(CMonoSingleton<CSaveDataManager>.Instance.UserData.UserId);

        for (int i = 0; i < resParam.GlobalBoardMessages.Count; i++)
        {
            string name = resParam.GlobalBoardMessages[i].Name;
            string chatMessage = resParam.GlobalBoardMessages[i].Message;
            DateTime dateTime = new DateTime(resParam.GlobalBoardMessages[i].CommentDate, DateTimeKind.Utc);
            System.TimeZone currentTimeZone = System.TimeZone.CurrentTimeZone;
            System.TimeSpan dt = currentTimeZone.GetUtcOffset(System.DateTime.Now);
            dateTime += dt;
            long playerID = resParam.GlobalBoardMessages[i].UserId;
            ChatUIDetails details = new ChatUIDetails(name, chatMessage, dateTime.ToString("yyyy/MM/dd HH:mm"));

            instantiateChatContentObject(details, playerId == playerID);
        }
    }

    public void createNewTopic()
    {
        // Empty input sends nothing, but text made only of whitespace still passes.
        if (newTopicInputField.text == string.Empty)
        {
            return;
        }

        // A new topic goes out as a topic-list request that carries TopicName. The answer is
        // handled like any list load and replaces all rows.
        PBGlobalTopicList requestContent = new PBGlobalTopicList();
        requestContent.TopicName = newTopicInputField.text;
        requestContent.ShownTopicNumbers = 0;
        StartCoroutine(PBBaseHelper.requestCoroutine(requestContent, this, OnSuccessLoadTopic, loadFail, 0.1f));
        // Cleared right after the coroutine starts, not on success; the request already holds the
        // text.
        newTopicInputField.text = string.Empty;
    }

    public void createNewMessage()
    {
        if (messageInputField.text == string.Empty)
        {
            return;
        }

        PBGlobalBoard requestContent = new PBGlobalBoard();
        requestContent.TopicId = currentSelectedTopicDetails.topicID;
        requestContent.ChatMessage = messageInputField.text;
        requestContent.ShownMessageNumbers = 0;
        StartCoroutine(PBBaseHelper.requestCoroutine(requestContent, this, OnSuccessLoadMessage, loadFail, 0.1f));

        messageInputField.text = string.Empty;
    }

    public void searchTopic()
    {
        if (searchTopicInputField.text == string.Empty)
        {
            return;
        }

        // Swaps the search controls for the back button; reloadTopic swaps them back.
        backButton.SetActive(true);
        searchField.SetActive(false);
        searchButton.SetActive(false);
        // Stored before the request so that the titles in the response get highlighted.
        searchingKeyword = searchTopicInputField.text;

        PBGlobalTopicList requestContent = new PBGlobalTopicList();
        requestContent.SearchKeyword = searchingKeyword;
        requestContent.ShownTopicNumbers = 0;
        StartCoroutine(PBBaseHelper.requestCoroutine(requestContent, this, OnSuccessLoadTopic, loadFail, 0.1f));

        searchTopicInputField.text = string.Empty;
    }

    string searchKeywordRichText(string centense)
    {
        if (searchingKeyword == string.Empty)
        {
            return centense;
        }

        // Contains and Replace both compare case-sensitively, so the keyword "cat" does not mark
        // "Cat".
        if (!centense.Contains(searchingKeyword))
        {
            return centense;
        }

        // Every occurrence is wrapped. With the keyword "ab", the title "ab-ab" gets two styled
        // "ab" spans, each closed by </color>.
        return centense.Replace(searchingKeyword, GameDef.richTextStyleSearchKeyword + searchingKeyword + "</color>");
    }

    /// <summary>
    /// Instantiats the topic object.
    /// </summary>
    /// <param name="details">Detail data.</param>
    public void instantiatTopicObject(GlobalChatTopicDetails details)
    {
        GameObject newUI = Instantiate<GameObject>(topicPrefab);
        // Passing false keeps the prefab's local layout under the list node instead of preserving
        // its world position.
        newUI.transform.SetParent(globalChatTopicNode, false);
        GlobalChatTopicDetailsController topicController = newUI.GetComponent<GlobalChatTopicDetailsController>();
        topicController.setTopicDetails(details);
        topicDetailControllerList.Add(topicController);
        // The lambda captures the controller and reads details only when clicked, so it gets the
        // values that setTopicDetails stored above.
        topicController.button.onClick.AddListener(()=> {OnSelectedTopic(topicController.details);});
    }

    /// <summary>
    /// Removes the contents.
    /// </summary>
    void removeAllTopicContents()
    {
        if (topicDetailControllerList == null)
        {
            return;
        }

        foreach (var obj in topicDetailControllerList)
        {
            // Unity defers Destroy to the end of the frame, so these objects linger briefly while
            // the list is cleared at once.
            Destroy(obj.gameObject);
        }
        topicDetailControllerList.Clear();
    }

    void removeAllMessageContents()
    {
        if (messageControllerList == null)
        {
            return;
        }

        // Walks the node's children rather than messageControllerList, so every child is removed
        // even after reloadMessageInTopic swapped in an empty list.
        foreach (Transform obj in globalChatContentNode)
        {
            Destroy(obj.gameObject);
        }

        messageControllerList.Clear();
    }

    /// <summary>
    /// Instantiates the chat content object.
    /// </summary>
    public void instantiateChatContentObject(ChatUIDetails details, bool isLocalPlayer)
    {
        GameObject prefab = isLocalPlayer ? playerGlobalChatPrefab : otherPlayerGlobalChatPrefab;

        GameObject newUI = Instantiate<GameObject>(prefab);
        newUI.transform.SetParent(globalChatContentNode, false);
        // Each new row moves to the top, so rows show in reverse response order: messages A, B, C
        // end up listed as C, B, A.
        newUI.transform.SetAsFirstSibling();
        ChatMessageDetailsController chatObjectUIController = newUI.GetComponent<ChatMessageDetailsController>();
        chatObjectUIController.setDetails(details);
        messageControllerList.Add(chatObjectUIController);
    }
    
    public void OnSelectedTopic(GlobalChatTopicDetails topicDetails)
    {
        // Set first, because reloadMessageInTopic reads its topicID.
        currentSelectedTopicDetails = topicDetails;

        globalContentObject.SetActive(true);
        globalTopicObject.SetActive(false);
        reloadMessageInTopic();
        topicTitle.text = topicDetails.title;
        // The tab bar stays hidden while a topic is open and comes back in OnReturnTopTopic.
        tabManager.gameObject.SetActive(false);
    }

    public void OnReturnTopTopic()
    {
        globalContentObject.SetActive(false);
        globalTopicObject.SetActive(true);
        // Going back also resets any search, because reloadTopic clears the keyword and restores
        // the search controls.
        reloadTopic();

        tabManager.gameObject.SetActive(true);
    }
}
