namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;

/// <summary>
/// Device model key of the back-to-box reset: the factory settings, with IO-Link communication
/// stopped until the next power cycle.
/// </summary>
public interface IBackToBoxResetCommand : IDeviceCommand
{
}
