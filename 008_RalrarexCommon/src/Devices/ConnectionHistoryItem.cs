using System;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// A device connection as the connection history keeps it: which device, through which device
    /// factory (its full type name) and with which parameters, and when.
    /// </summary>
    public class ConnectionHistoryItem
    {
        public string DeviceName { get; set; }

        public string DeviceUniqueName { get; set; }

        public string DeviceFactoryName { get; set; }

        public IDeviceConnectionParameters ConnectionParameters { get; set; }

        public DateTime TimeStamp { get; set; }
    }
}
