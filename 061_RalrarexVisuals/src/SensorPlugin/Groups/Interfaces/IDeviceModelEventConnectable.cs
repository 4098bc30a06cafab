/*
 * Pair of calls to attach and detach device model event handlers.
 */
namespace Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

public interface IDeviceModelEventConnectable {
    void ConnectDeviceModelEvents();
    void DisconnectDeviceModelEvents();
}
