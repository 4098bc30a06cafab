using System.Collections.Generic;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// What a search connected: the connection parameters of each connected device.
    /// </summary>
    public class SearchAndConnectResult
    {
        public SearchAndConnectResult(IEnumerable<IDeviceConnectionParameters> connectedDevicesParameters)
        {
            ConnectedDevicesParameters = new List<IDeviceConnectionParameters>(connectedDevicesParameters);
        }

        public IReadOnlyList<IDeviceConnectionParameters> ConnectedDevicesParameters { get; }
    }
}
