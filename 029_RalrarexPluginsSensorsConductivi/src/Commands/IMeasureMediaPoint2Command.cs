using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Plugins.Sensors.Conductivity.Commands;

/// <summary>
/// Device model key and typed access for <see cref="MeasureMediaPoint2Command"/>.
/// </summary>
public interface IMeasureMediaPoint2Command : IDeviceCommand
{
}
