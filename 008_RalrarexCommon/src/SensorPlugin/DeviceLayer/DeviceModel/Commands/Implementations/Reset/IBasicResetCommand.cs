namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;

/// <summary>
/// Marks the commands that reset the device, so they can be looked up together.
/// </summary>
public interface IBasicResetCommand : IDeviceCommand
{
}
