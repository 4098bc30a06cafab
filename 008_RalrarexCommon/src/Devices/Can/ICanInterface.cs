using System.Collections.Generic;

namespace Ralrarex.Common.Devices.Can;

/// <summary>
/// A CAN interface provides access to one or more CAN channels.
/// </summary>
public interface ICanInterface : IConnectable, IDevice
{
    /// <summary>
    /// Hardware version
    /// </summary>
    string HardwareVersion { get; }

    /// <summary>
    /// Firmware version
    /// Null if the device does not provide its firmware version via its API.
    /// </summary>
    string FirmwareVersion { get; }

    /// <summary>
    /// Manufacturer
    /// </summary>
    string Manufacturer { get; }

    /// <summary>
    /// An interface may expose several channels; each channel is independent.
    /// </summary>
    IEnumerable<ICanChannel> Channels { get; }
}
