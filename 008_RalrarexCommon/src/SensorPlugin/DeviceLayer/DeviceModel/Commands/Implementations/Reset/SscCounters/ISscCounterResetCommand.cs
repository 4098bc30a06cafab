namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.SscCounters;

/// <summary>
/// Resets the switch counter of one switching signal channel.
/// </summary>
public interface ISscCounterResetCommand : IDeviceCommand
{
}
