/// <summary>
/// Scroll controller for chat list entries; all behaviour comes from AUIScrollController.
/// </summary>
public class SelectChatListController : AUIScrollController<SelectChatListData>
{
}
