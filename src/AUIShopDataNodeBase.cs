/// <summary>
/// Abstract base for scroll-list nodes whose rows are bound to CUIShopScrollData entries.
/// </summary>
public abstract class AUIShopDataNodeBase : AUIScrollNodeBase<CUIShopScrollData>
{
    //--------------------------------------------
    // Constructor
    //--------------------------------------------
    protected AUIShopDataNodeBase()
    {
    }
}
