/*
 * Carries the snapshot of VCI devices that IxxatLoader collects each time the device list signals
 * a change.
 */
using System;
using System.Collections.Generic;
using Ixxat.Vci4;

namespace Ralrarex.Plugins.Devices.Ixxat
{
    public class DeviceListChangedEventArgs : System.EventArgs
    {
        public DeviceListChangedEventArgs(List<IVciDevice> deviceList)
        {
            DeviceList = deviceList;
        }

        public List<IVciDevice> DeviceList { get; }
    }
}
