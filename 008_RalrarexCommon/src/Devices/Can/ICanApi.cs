/*
 * Describes a CAN device's identity and version strings, its connection info and the APIs of its
 * channels. CyclicTask takes no arguments, so any periodic work it does runs on state the
 * implementation holds.
 */
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Common.Devices.Can;

public interface ICanApi : IDeviceApi
{
    string Name { get; }

    string UniqueId { get; }

    /// <summary>
    /// Hardware version
    /// </summary>
    string HardwareVersion { get; }

    /// <summary>
    /// Firmware version
    /// </summary>
    string FirmwareVersion { get; }

    /// <summary>
    /// Manufacturer
    /// </summary>
    string Manufacturer { get; }

    ConnectionInfo ConnectionInfo { get; }

    IEnumerable<ICanChannelApi> ChannelApis { get; }

    void CyclicTask();
}
