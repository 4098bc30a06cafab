namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Services.Builders;

/// <summary>
/// Builds one device service of a device model.
/// </summary>
public interface IDeviceServiceBuilder : IDeviceModelPropertyBuilder<IDeviceService>
{
}
