namespace ElvaRo.WPF.SignalProcessing
{
	/// <summary>
	/// This is the callback when file marker is read.
	/// </summary>
	/// <param name="args">Marker read event arguments.</param>
	public delegate void MarkerReadEventHandler(MarkerReadEventArgs args);
}
