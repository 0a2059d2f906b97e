public abstract partial class APawnAction
{
	/// <summary>
	/// Marker for the parameters an action is started with (each action has its own CStartParams).
	/// </summary>
	public interface IStartParams
	{
	}

	/// <summary>
	/// Marker for the parameters of a notice sent to a running action.
	/// </summary>
	public interface INoticeParams
	{
	}
}
