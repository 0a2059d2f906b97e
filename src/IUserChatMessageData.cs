/// <summary>
/// Chat message entry: id and definition.
/// </summary>
public interface IUserChatMessageData
{
    int ChatMessageId                   { get; }
    IChatMessageDef Def                 { get; }
}
