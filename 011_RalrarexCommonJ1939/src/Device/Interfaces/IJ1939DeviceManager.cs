using Ralrarex.Common.Devices.Can;

namespace Ralrarex.Common.J1939.Device.Interfaces;

/// <summary>
/// Holds the J1939 network of each CAN channel and reports the devices that join or leave them.
/// </summary>
public interface IJ1939DeviceManager
{
    event EventHandler<J1939DeviceChangedEventArgs> DevicesChanged;

    IJ1939ChannelManager GetChannelManagerForChannel(ICanChannel channel);

    /// <summary>
    /// Null when no channel holds the device.
    /// </summary>
    IJ1939ChannelManager GetChannelManagerForDevice(IJ1939Device j1939Device);

    void DisconnectDevice(IJ1939Device device);
}
