namespace ElvaRo.WPF.SignalProcessing
{
	/// <summary>
	/// The delegate type that data generator algorithms use to return samples.
	/// This delegate is used for example when connecting the algorithms to sample sources.
	/// </summary>
	/// <param name="args">Arguments containing the sample values or a reference to sample values and the number of values etc.</param>
	public delegate void DataGeneratedEventHandler(DataGeneratedEventArgs args);
}
