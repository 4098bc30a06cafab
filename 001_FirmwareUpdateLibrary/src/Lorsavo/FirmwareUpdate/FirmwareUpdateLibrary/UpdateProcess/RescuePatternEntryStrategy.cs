using Lorsavo.Sdl.SdlClientLibrary.Utils;
using System;

namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess
{
    /// <summary>
    /// Enters the bootloader over the serial port by sending the rescue pattern, after a power
    /// cycle if the adapter supports one.
    /// </summary>
    public class RescuePatternEntryStrategy : IBootLoaderEntryStrategy
    {
        private readonly IAdapter _adapter;

        /// <summary>
        /// Ctor for the RescuePatternEntryStrategy
        /// </summary>
        /// <param name="adapter">the adapter controling the serial port</param>
        public RescuePatternEntryStrategy(IAdapter adapter) { _adapter = adapter; }

        /// <summary>
        /// Enters the bootloader by sending a rescue pattern to the device
        /// </summary>
        public void EnterBootLoader()
        {
            // First let the adapter do a power cycle if possible
            if (_adapter is IPowerCycle powerCycleCapableAdapter)
            {
                // Using the power cycle timeout
                powerCycleCapableAdapter.PowerCycle(2500);
            }

            // Then send the rescue pattern
            if (!RescuePatternSender.EnterBootloader(_adapter.GetSerialPort(), 120, 50))
            {
                // Thrown after the power cycle, so the device may already be restarted when this
                // fails.
                throw new Exception("Failed to enter bootloader");
            }
        }
    }
}
