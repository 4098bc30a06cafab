namespace ElvaRo.WPF.SignalProcessing
{
	/// <summary>
	/// This is callback when thread starts.
	/// </summary>
	/// <param name="args">Start event arguments.</param>
	public delegate void StartedEventHandler(StartedEventArgs args);
}
