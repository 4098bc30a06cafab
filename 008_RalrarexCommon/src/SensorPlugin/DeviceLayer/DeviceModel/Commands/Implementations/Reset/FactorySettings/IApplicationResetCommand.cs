namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;

/// <summary>
/// Device model key of the application reset: the parameters back to the factory settings, the
/// device's tags kept.
/// </summary>
public interface IApplicationResetCommand : IDeviceCommand
{
}
