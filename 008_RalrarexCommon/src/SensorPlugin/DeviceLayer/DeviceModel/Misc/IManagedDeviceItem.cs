namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;

/// <summary>
/// Marks the items a device model holds and manages for its device: parameters, commands, signals
/// and services.
/// </summary>
public interface IManagedDeviceItem
{
}
