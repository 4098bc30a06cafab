using System;
using Newtonsoft.Json;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// A device on a serial (COM) port at a baud rate; two instances with the same port and rate
    /// are equal.
    /// </summary>
    [Serializable]
    public class ComPortAndBaudrateConnectionParameters : IDeviceConnectionParameters
    {
        public string ComPort { get; set; }

        public int Baudrate { get; set; }

        [JsonIgnore]
        public ConnectionType ConnectionType => ConnectionType.Usb;

        /// <summary>
        /// Whether the port can be opened now (no other program holds it).
        /// </summary>
        public bool CheckComPort(string port)
        {
            return UsbComPortParameters.CanOpen(port);
        }

        public object Clone()
        {
            return new ComPortAndBaudrateConnectionParameters { ComPort = ComPort, Baudrate = Baudrate };
        }

        public override bool Equals(object obj)
        {
            return obj is ComPortAndBaudrateConnectionParameters other && other.ComPort == ComPort && other.Baudrate == Baudrate;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(ComPort, Baudrate);
        }

        public override string ToString()
        {
            return $"{ComPort} ({Baudrate})";
        }
    }
}
