/*
 * Configuration object stored under the "Connectivity" location that records a Flex device's
 * ushort identifier and the connection type used to reach it.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Flex.DeviceDescription;
using System.Runtime.InteropServices;

namespace Ralrarex.Plugins.AddOns.Connectivity.Configuration
{
    [Guid("F0643020-9DE0-4C28-BC4F-D9D3B9D28274")]
    public class LastConnectedFlexDeviceConfiguration : IConfigurationObject
    {
        public static string Location => "Connectivity";
        public ushort DeviceId { get; set; }
        public ConnectionType ConnectionType { get; set; }
    }
}
