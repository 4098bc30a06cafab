using System;

using ElvaRo.WPF.SignalProcessing;

namespace ElvaRo.WPF.SignalProcessing
{
	/// <summary>
	/// Definition of delegate method used to signal that the property value has changed.
	/// </summary>
	/// <param name="sender">Changed object.</param>
	/// <param name="args">Event arguments.</param>
	public delegate void ChangedEventHandler(object sender, EventArgs args);
}
