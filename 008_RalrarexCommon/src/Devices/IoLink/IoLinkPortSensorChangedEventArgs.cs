using System;

namespace Ralrarex.Common.Devices.IoLink
{
    /// <summary>
    /// Names the sensor that was connected to or disconnected from a port.
    /// </summary>
    public class IoLinkPortSensorChangedEventArgs : EventArgs
    {
        public IoLinkPortSensorChangedEventArgs(IIdentity identity)
        {
            Identity = identity;
        }

        public IIdentity Identity { get; }
    }
}
