using System;
using System.Threading;
using Lorsavo.Common.IO.SerialPorts;
using Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateFormat;
using Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess;

namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.Adapters
{
    /// <summary>
    /// Power is switched through the RTS line of the communication port itself, so there is no
    /// separate control channel.
    /// </summary>
    public class EdskBlueBox : IPowerCycle
    {
        private readonly string _communicationPort;
        private ISerialPort _communicationSerialPort;

        public EdskBlueBox(string communicationPort)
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
                // Same link settings as the generic serial adapter: 115200 baud, 8N1 and a 500 ms
                // read timeout.
                var serialPort = new SerialPort(_communicationPort)
                {
                    BaudRate = 115200,
                    ReadTimeout = 500,
                    StopBits = System.IO.Ports.StopBits.One,
                    DataBits = 8
                };

                serialPort.Open();
                _communicationSerialPort = serialPort;
            }
        }

        public void Close()
        {
            _communicationSerialPort?.Dispose();
            _communicationSerialPort = null;
        }

        public ISerialPort GetSerialPort()
        {
            if (_communicationSerialPort == null)
            {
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
        /// <exception cref="ArgumentOutOfRangeException">If an invalid input was given</exception>
        public void PowerCycle(int durationMs)
        {
            // Opens the port if needed, so power can be cycled before Setup has been called.
            var port = GetSerialPort();

            // Going by the parameter's description, RTS is asserted for the off time, durationMs,
            // and power returns once it is released.
            port.RtsEnable = true;
            Thread.Sleep(durationMs);
            port.RtsEnable = false;
        }
    }
}
