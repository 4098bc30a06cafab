/*
 * Serves connection and device descriptions, looks up one description by ushort device id, and
 * reports through HasLoaded whether they are loaded.
 */
using System.Collections.Generic;
using Ralrarex.Common.Flex.Devices;

namespace Ralrarex.Common.Flex.DeviceDescription
{
    public interface IFlexDescriptionManager
    {
        bool HasLoaded { get;  }
        IEnumerable<ConnectionDescription> GetConnections();
        IEnumerable<FlexDescription> GetDeviceDescriptions();
        FlexDescription GetDeviceDescription(ushort deviceId);
    }
}
