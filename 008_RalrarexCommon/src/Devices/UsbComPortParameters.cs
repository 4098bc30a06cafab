using System;
using Newtonsoft.Json;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// A device reached over USB through a virtual COM port; two instances with the same port are
    /// equal.
    /// </summary>
    [Serializable]
    public class UsbComPortParameters : IDeviceConnectionParameters
    {
        public string ComPort { get; set; }

        [JsonIgnore]
        public ConnectionType ConnectionType => ConnectionType.Usb;

        /// <summary>
        /// Whether the port can be opened now (no other program holds it).
        /// </summary>
        public bool CheckComPort(string port)
        {
            return CanOpen(port);
        }

        internal static bool CanOpen(string port)
        {
            try
            {
                using var serialPort = new System.IO.Ports.SerialPort(port);
                serialPort.Open();
                return true;
            }
            catch (Exception e) when (e is UnauthorizedAccessException || e is System.IO.IOException || e is ArgumentException || e is InvalidOperationException)
            {
                return false;
            }
        }

        public object Clone()
        {
            return new UsbComPortParameters { ComPort = ComPort };
        }

        public override bool Equals(object obj)
        {
            return obj is UsbComPortParameters other && other.ComPort == ComPort;
        }

        public override int GetHashCode()
        {
            return ComPort?.GetHashCode() ?? 0;
        }

        public override string ToString()
        {
            return ComPort ?? string.Empty;
        }
    }
}
