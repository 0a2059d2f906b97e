/*
 * Formats one chat entry as Unity rich text: name and date share one colour, cyan when the
 * serialized self flag is set and yellow otherwise, with the message in white on the next line;
 * ChatUIDetails carries the three strings, set only through its constructor.
 */
using UnityEngine;
using UnityEngine.UI;

public struct ChatUIDetails
{
    public string name { get; private set; }
    public string message { get; private set; }
    public string date { get; private set; }

    public ChatUIDetails(string name, string message, string date)
    {
        this.name = name;
        this.message = message;
        this.date = date;
    }
}

public class ChatMessageDetailsController : MonoBehaviour
{
    //true if this shows the local player's message
    [SerializeField]
    private bool self;
    [SerializeField]
    private Text message;

    public void setDetails(ChatUIDetails details)
    {
        message.text = string.Format("<color={0}>{1} {2}</color>\n<color=white>{3}</color>", (self) ? "cyan" : "yellow", details.name, details.date, details.message);
    }
}
