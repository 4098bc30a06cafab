using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Can;

namespace Ralrarex.Common.Devices.CanOpen;

public interface ICanOpenDeviceDiscovery
{
    /// <summary>
    /// Discovers CANopen devices on a given CAN Channel by polling the SDOs Device Type, Vendor ID,
    /// Product Code and Revision Number of all Node IDs within the given range.
    /// </summary>
    /// <param name="canChannel"></param>
    /// <param name="nodeIdRange">Inclusive range of Node IDs to discover, i.e. Min .. Max.</param>
    /// <returns></returns>
    Task<IEnumerable<DiscoveredCanOpenDevice>> DiscoverDevicesBySdo(ICanChannel canChannel,
        Tuple<int, int> nodeIdRange = null);

    /// <summary>
    /// Discovers CANopen devices on a given CAN Channel by listening to boot-up messages of CANopen devices.
    /// </summary>
    /// <param name="canChannel"></param>
    /// <returns></returns>
    Task<IEnumerable<DiscoveredCanOpenDevice>> DiscoverDevicesByNmt(ICanChannel canChannel);
}
