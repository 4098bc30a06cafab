/*
 * Adds a node ID and a baud rate to the general CAN device configuration.
 */
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Import.CanOpen;

namespace Ralrarex.Common.Devices.CanOpen;

public interface ICanOpenDeviceConfiguration : ICanDeviceConfiguration
{
    int NodeId { get; }

    BaudRate BaudRate { get; }
}
