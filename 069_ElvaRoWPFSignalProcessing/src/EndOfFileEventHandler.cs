namespace ElvaRo.WPF.SignalProcessing
{
	/// <summary>
	/// This is callback when end of file is reached.
	/// </summary>
	public delegate void EndOfFileEventHandler();
}
