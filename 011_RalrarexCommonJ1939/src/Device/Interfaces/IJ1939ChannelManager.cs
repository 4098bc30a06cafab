namespace Ralrarex.Common.J1939.Device.Interfaces;

/// <summary>
/// The J1939 network on one CAN channel: joins it under a service tool address, connects the nodes
/// that claim an address and disconnects those that leave.
/// </summary>
public interface IJ1939ChannelManager : IDisposable
{
    event EventHandler<J1939DeviceChangedEventArgs> DevicesChanged;

    bool IsOnline { get; }

    Task GoOnline(byte serviceToolAddress);

    Task GoOffline();

    void DisconnectDevice(IJ1939Device device);

    void CommandAddressToDevice(IJ1939Device j1939Device, byte address);

    void StartAddressArbitration();

    IEnumerable<IJ1939Device> GetDevices();
}
