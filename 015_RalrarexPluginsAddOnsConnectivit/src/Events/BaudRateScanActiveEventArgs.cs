/*
 * Carries a single read-only flag telling handlers whether a baud-rate scan is active.
 */
using System;

namespace Ralrarex.Plugins.AddOns.Connectivity.Events
{
	public class BaudRateScanActiveEventArgs : EventArgs
	{
		public BaudRateScanActiveEventArgs(bool scanActive)
		{
			ScanActive = scanActive;
		}

		public bool ScanActive { get; }
	}
}
