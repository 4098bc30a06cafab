namespace ElvaRo.WPF.SignalProcessing
{
	/// <summary>
	/// This is callback when algorithm is stopped.
	/// </summary>
	public delegate void StoppedEventHandler();
}
