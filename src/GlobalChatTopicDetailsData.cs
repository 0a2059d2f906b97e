/*
 * Carries one topic's display values and binds them to a list row. GlobalChatTopicDetails holds
 * the title, comment count, preformatted last-comment date and id. The controller copies these
 * into its Text fields and keeps the whole struct for click handlers.
 */
using Pb;
using UnityEngine;
using UnityEngine.UI;

public struct GlobalChatTopicDetails
{
    public GlobalChatTopicDetails(string tit, int number, string date, long topicIdentify)
    {
        title = tit;
        commentNumbers = number;
        lastCommentDate = date;
        topicID = topicIdentify;
    }

    public string title { get; private set; }
    public int commentNumbers { get; private set; }
    public string lastCommentDate { get; private set; }
    public long topicID { get; private set; }
}

public class GlobalChatTopicDetailsController : MonoBehaviour
{
    [SerializeField]
    Text title;

    [SerializeField]
    Text commentNumber;

    [SerializeField]
    Text lastCommentDate;

    public Button button;

    public long topicID { get; private set; }

    public GlobalChatTopicDetails details { get; private set; }

    public void setTopicDetails(GlobalChatTopicDetails details)
    {
        title.text = details.title;
        // The count is appended after a fixed label.
        commentNumber.text = "書き込み数 : " + details.commentNumbers;
        lastCommentDate.text = details.lastCommentDate.ToString();
        topicID = details.topicID;
        this.details = details;
    }
}
