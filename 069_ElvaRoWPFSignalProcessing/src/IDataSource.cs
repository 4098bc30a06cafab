namespace ElvaRo.WPF.SignalProcessing
{
	/// <summary>
	/// Data source supporting DataGenerated events.
	/// </summary>
	public interface IDataSource
	{
		/// <summary>
		/// Data generated event occuring whenever new data is available.
		/// </summary>
		event DataGeneratedEventHandler DataGenerated;

		/// <summary>
		/// Data source started event.
		/// </summary>
		event StartedEventHandler Started;

		/// <summary>
		/// Data source stopped event.
		/// </summary>
		event StoppedEventHandler Stopped;

		/// <summary>
		/// Connect target to event listeners.
		/// </summary>
		/// <param name="target">Target to connect.</param>
		/// <param name="dataGenerated"> Data generated event to register.</param>
		/// <param name="started">Started event to register.</param>
		/// <param name="stopped">Stopped event to register.</param>
		/// <returns>False, if  connection failed. True otherwise.</returns>
		bool Connect(object target, DataGeneratedEventHandler dataGenerated, StartedEventHandler started,
			StoppedEventHandler stopped);

		/// <summary>
		/// Disconnect target from event listeners.
		/// </summary>
		/// <param name="target">Target to disconnect.</param>
		/// <returns>False, if  disconnection failed; True otherwise.</returns>
		bool Disconnect(object target);
	}
}
