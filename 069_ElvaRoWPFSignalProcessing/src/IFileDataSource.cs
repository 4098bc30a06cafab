namespace ElvaRo.WPF.SignalProcessing
{
	/// <summary>
	/// Data source supporting EndOfFile events.
	/// </summary>
	public interface IFileDataSource : IDataSource
	{
		/// <summary>
		/// End of file event.
		/// </summary>
		event EndOfFileEventHandler EndOfFile;

		/// <summary>
		/// Marker read event.
		/// </summary>
		event MarkerReadEventHandler MarkerRead;

		/// <summary>
		/// Connect client to data source.
		/// </summary>
		/// <param name="target">Client to connect.</param>
		/// <param name="dataGenerated"> Data generated event to register.</param>
		/// <param name="started">Started event to register.</param>
		/// <param name="stopped">Stopped event to register.</param>
		/// <param name="endOfFile">End of file event to register.</param>
		/// <param name="markerRead">Marker read event to register.</param>
		/// <returns>False, if  connection failed; True otherwise.</returns>
		bool Connect(object target, DataGeneratedEventHandler dataGenerated, StartedEventHandler started,
			StoppedEventHandler stopped, EndOfFileEventHandler endOfFile, MarkerReadEventHandler markerRead);
	}
}
