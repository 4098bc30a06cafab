using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// The outcome of connecting several devices: those that connected and those that failed.
    /// </summary>
    public class ConnectDevicesResult<T>
    {
        public ConnectDevicesResult(IEnumerable<T> connectedDevicesParameters, IEnumerable<T> failedToConnectParameters)
        {
            ConnectedDevicesParameters = connectedDevicesParameters.ToList();
            FailedToConnectParameters = failedToConnectParameters.ToList();
        }

        public IList<T> ConnectedDevicesParameters { get; }

        public IList<T> FailedToConnectParameters { get; }
    }
}
