using System;

namespace ElvaRo.WPF.SignalProcessing
{
	/// <summary>
	/// Defines waveform component to be used in waveform specification as defined in waveform specification.
	/// </summary>
	public interface IWaveFormComponent
	{
		event ChangedEventHandler PropertyChanged;

		Guid Id { get; set; }

		/// <summary>
		/// Returns a component of the same interface; the shown contract does not say whether Id is
		/// copied.
		/// </summary>
		IWaveFormComponent CreateCopy();
	}
}
