namespace ElvaRo.WPF.SignalProcessing
{
	/// <summary>
	/// Status of data generator event.
	/// </summary>
	public enum DataGeneratedStatus
	{
		/// <summary>
		/// Status is OK.
		/// </summary>
		Ok,

		/// <summary>
		/// Status is unknown error.
		/// </summary>
		UnknownError
	}
}
