using System.Collections.Generic;

namespace Ralrarex.Common.Flex.DeviceDescription
{
    /// <summary>
    /// One device type of the connection list: the name shown, the ways it can be wired and the
    /// ids of the device descriptions that may answer on it.
    /// </summary>
    public class ConnectionDescription
    {
        public string DisplayName { get; set; }
        public List<ConnectionType> ConnectionTypes { get; set; } = new List<ConnectionType>();
        public List<ushort> DeviceIds { get; set; } = new List<ushort>();
        /// <summary>
        /// False for a device type the connection list keeps but does not offer to the user.
        /// </summary>
        public bool IsVisibleToUser { get; set; } = true;
    }
}
