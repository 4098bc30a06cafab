using System;
using System.Threading;
using Lorsavo.Common.IO.SerialPorts;
using Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateFormat;
using Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess;

namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.Adapters
{
    /// <summary>
    /// Interface for modular Server Board or ASURA adapters
    /// </summary>
    public class CommonSerialAdapter : IPowerCycle
    {
        private readonly string _communicationPort;
        /// <summary>
        /// Stays null until Setup or GetSerialPort opens the port. Close and Dispose set it back to
        /// null, so the next call opens the port again.
        /// </summary>
        private ISerialPort _communicationSerialPort;

        public CommonSerialAdapter(string communicationPort)
        {
            _communicationPort = communicationPort;
        }

        /// <summary>
        /// Disposes the adapter.
        /// </summary>
        public void Dispose()
        {
            _communicationSerialPort?.Dispose();
            _communicationSerialPort = null;
        }

        /// <summary>
        /// Prepares the adapter for the firmware update with current physical layer configuration.
        /// </summary>
        /// <param name="physicalLayer">The currently configured physical layer</param>
        /// <exception cref="ArgumentException">If an unsupported physical layer was used.</exception>
        public void Setup(PhysicalLayer physicalLayer)
        {
            if (physicalLayer != PhysicalLayer.NotSpecified)
            {
                throw new ArgumentException("Physical layer must be specified");
            }

            //Communication interface
            if (_communicationSerialPort == null)
            {
                // Fixed link settings: 115200 baud, 8 data bits, one stop bit and a 500 ms read
                // timeout.
                var serialPort = new SerialPort(_communicationPort)
                {
                    BaudRate = 115200,
                    ReadTimeout = 500,
                    StopBits = System.IO.Ports.StopBits.One,
                    DataBits = 8
                };

                // The field is assigned only after Open succeeds, so a failed open leaves it null
                // and a later call tries again.
                serialPort.Open();
                _communicationSerialPort = serialPort;
            }
        }

        public void Close()
        {
            _communicationSerialPort?.Close();
            _communicationSerialPort = null;
        }

        public ISerialPort GetSerialPort()
        {
            if (_communicationSerialPort == null)
            {
                // Opens the port on first use, so callers need not call Setup beforehand.
                Setup(PhysicalLayer.NotSpecified);
            }

            return _communicationSerialPort;
        }

        /// <summary>
        /// Cycles the power for the given duration.
        /// </summary>
        /// <remarks>
        /// This will assume having a power switch in the power supply lines as described in the reference design
        /// </remarks>
        /// <param name="durationMs">duration in ms to turn off the power</param>
        public void PowerCycle(int durationMs)
        {
            // Nothing here waits for input. The pauses only pace the printed steps and add up to
            // 2.5 s (500 + 500 + 500 + 1000 ms).
            Console.WriteLine("Manual power cycle with power switch in the power supply");
            Console.WriteLine("1) Press the button to power down");
            Thread.Sleep(500);
            Console.WriteLine("2) Confirm physically the device has turned off");
            Thread.Sleep(500);
            Console.WriteLine("3) Press the button again to power up");
            Thread.Sleep(500);
            Console.WriteLine("4) Confirm physically the device has turned on");
            Thread.Sleep(1000);
        }
    }
}
