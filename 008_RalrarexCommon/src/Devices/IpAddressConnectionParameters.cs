using System;
using Newtonsoft.Json;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// A device reached over Ethernet at an IP address; two instances with the same address are
    /// equal.
    /// </summary>
    [Serializable]
    public class IpAddressConnectionParameters : IDeviceConnectionParameters
    {
        public string IpAddress { get; set; }

        /// <summary>
        /// The factory that made the connection; not saved with the parameters.
        /// </summary>
        [JsonIgnore]
        public IDeviceFactory DeviceFactory { get; set; }

        [JsonIgnore]
        public ConnectionType ConnectionType => ConnectionType.Ethernet;

        public virtual object Clone()
        {
            return new IpAddressConnectionParameters { IpAddress = IpAddress };
        }

        public override bool Equals(object obj)
        {
            return obj?.GetType() == GetType() && ((IpAddressConnectionParameters)obj).IpAddress == IpAddress;
        }

        public override int GetHashCode()
        {
            return IpAddress?.GetHashCode() ?? 0;
        }

        public override string ToString()
        {
            return IpAddress ?? string.Empty;
        }
    }
}
