namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Lock;

/// <summary>
/// Device model key of the device's access locks as a whole; a model that has it shows its lock
/// parameters together.
/// </summary>
public interface IAccessLockParameter : IDeviceParameter
{
}
