/*
 * Connects a device through a Flex master from candidate descriptions, reporting success as bool,
 * disconnects sensors, and finds a sensor's master or null.
 */
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.Logging;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralrarex.Common.Flex.Devices
{
    public interface IFlexDeviceManager
    {
        Task<bool> ConnectDevice(IFlexMaster flexMaster, IEnumerable<FlexDescription> deviceDescriptions, bool silent = false);
        Task<bool> DisconnectDevice(IFlexSensor sensor);
        IFlexMaster? GetConnectedFlexMaster(IFlexSensor sensor);
    }
}
