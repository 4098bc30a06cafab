using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Plugins.Sensors.RR30.Commands;

/// <summary>
/// Device model key of <see cref="StandardASPCommand"/>.
/// </summary>
public interface IStandardASPCommand : IDeviceCommand
{
}
