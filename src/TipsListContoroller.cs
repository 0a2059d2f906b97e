/// <summary>
/// Scroll list controller whose rows are SelectTipsListData entries; all of its behaviour comes
/// from the generic base.
/// </summary>
public class TipsListContoroller : AUIScrollController<SelectTipsListData>
{
}
