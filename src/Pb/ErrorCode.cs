namespace Pb
{
	/// <summary>
	/// Result codes of the master data replies.
	/// </summary>
	public static class ErrorCode
	{
		/// <summary>
		/// The master update times were read.
		/// </summary>
		public const PBMasterUpdateTimeResp.Status OK = PBMasterUpdateTimeResp.Status.SUCCESS;
	}
}
