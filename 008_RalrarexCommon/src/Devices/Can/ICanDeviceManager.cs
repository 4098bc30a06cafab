/*
 * Looks up all devices attached to a given CAN channel.
 */
using System.Collections.Generic;

namespace Ralrarex.Common.Devices.Can;

public interface ICanDeviceManager
{
    IEnumerable<IDevice> GetDevicesByChannel(ICanChannel canChannel);
}
