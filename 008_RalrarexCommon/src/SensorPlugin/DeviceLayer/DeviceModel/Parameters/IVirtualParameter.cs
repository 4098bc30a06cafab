namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

/// <summary>
/// A parameter of the device model that no device variable holds (built by a virtual builder): a
/// choice the model keeps for the views, such as a unit to show values in.
/// </summary>
public interface IVirtualParameter : IDeviceParameter
{
}
