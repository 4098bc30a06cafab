namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Misc;

/// <summary>
/// Resets the taught reflector of a switching signal channel.
/// </summary>
public interface IReflectorResetCommand : IDeviceCommand
{
}
