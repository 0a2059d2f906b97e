public partial class CUIEventTrigger
{
	/// <summary>
	/// Data a trigger carries to its callback (map editor buttons and objects implement it).
	/// </summary>
	public interface ICallbackData
	{
	}
}
