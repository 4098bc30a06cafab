namespace ElvaRo.WPF.SignalProcessing
{
	/// <summary>
	/// This is callback when data is generated.
	/// </summary>
	public delegate void Action();
}
