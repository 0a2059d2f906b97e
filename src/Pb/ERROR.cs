namespace Pb
{
	/// <summary>
	/// Error codes shared by replies; a reply's status field compares against them.
	/// </summary>
	public static class ERROR
	{
		/// <summary>
		/// No error: the map customize succeeded.
		/// </summary>
		public const PBCustomizeMapResp.Status ERROR_NO_ERROR = PBCustomizeMapResp.Status.SUCCESS;
	}
}
