using System;
using Newtonsoft.Json;
using SharpPcap;

namespace Ralrarex.Common.Devices.Profinet
{
    /// <summary>
    /// A PROFINET device as DCP found it: its name, MAC address and IP settings, and the network
    /// adapter it was found on.
    /// </summary>
    [Serializable]
    public class ProfinetDeviceConnectionParameters : IpAddressConnectionParameters
    {
        public string DeviceName { get; set; }

        public string MacAddress { get; set; }

        public string SubnetMask { get; set; }

        public string Gateway { get; set; }

        [JsonIgnore]
        public ICaptureDevice CaptureDevice { get; set; }

        public override object Clone()
        {
            return new ProfinetDeviceConnectionParameters
            {
                IpAddress = IpAddress, DeviceFactory = DeviceFactory, DeviceName = DeviceName, MacAddress = MacAddress,
                SubnetMask = SubnetMask, Gateway = Gateway, CaptureDevice = CaptureDevice
            };
        }
    }
}
