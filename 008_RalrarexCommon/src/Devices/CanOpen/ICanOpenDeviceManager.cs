using System;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Can;

namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// Owns connected CANopen devices and tracks whether each is online.
/// </summary>
public interface ICanOpenDeviceManager : ICanDeviceManager
{
    /// <summary>
    /// Event is fired if any CANopen device is found or removed, or changes its configuration.
    /// </summary>
    event EventHandler<CanOpenDeviceChangedEventArgs> DevicesChanged;

    /// <summary>
    /// Connects a CANopen device at a given node ID and CAN Channel.
    /// </summary>
    /// <param name="nodeId"></param>
    /// <param name="canChannel"></param>
    /// <returns>
    /// A new instance of a CANopen device, if the device could be found and connected successfully.
    /// Throws otherwise (the SDO timeout or abort of its identity objects).
    /// </returns>
    Task<ICanOpenDevice> ConnectDevice(int nodeId, ICanChannel canChannel);

    /// <summary>
    /// Disconnects a CANopen device. This deregisters the device from the manager and disposes it.
    /// </summary>
    Task DisconnectDevice(ICanOpenDevice device);

    /// <summary>
    /// Reconnects the device with a new node ID.
    /// </summary>
    /// <param name="device"></param>
    /// <param name="newNodeId"></param>
    /// <returns></returns>
    Task ReconnectWithNewNodeId(ICanOpenDevice device, int newNodeId);

    bool GetOnlineObservationActive(ICanOpenDevice device);

    void SetOnlineObservationActive(ICanOpenDevice device, bool active);
}
