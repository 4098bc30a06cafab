namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Misc;

/// <summary>
/// Device model key and typed access for <see cref="TransparentReflectorResetCommand"/>.
/// </summary>
public interface ITransparentReflectorResetCommand : IDeviceCommand
{
}
