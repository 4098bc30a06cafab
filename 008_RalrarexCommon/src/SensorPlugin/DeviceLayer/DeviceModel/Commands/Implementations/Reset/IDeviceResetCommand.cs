namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;

/// <summary>
/// Device model key and typed access for <see cref="DeviceResetCommand"/>.
/// </summary>
public interface IDeviceResetCommand : IBasicResetCommand
{
}
