public abstract partial class ACameraMode
{
	/// <summary>
	/// Marker for the parameters a camera mode is set up with when added to the controller.
	/// </summary>
	public interface IInitParams
	{
	}

	/// <summary>
	/// Marker for the parameters a camera mode is given when it becomes active.
	/// </summary>
	public interface IActivateParams
	{
	}
}
