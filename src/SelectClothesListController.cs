/// <summary>
/// Scroll controller for clothes list entries; all behaviour comes from AUIScrollController.
/// </summary>
public class SelectClothesListController : AUIScrollController<SelectClothesListData>
{
}
