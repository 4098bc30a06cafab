using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Plugins.Sensors.Conductivity.Commands;

/// <summary>
/// Device model key and typed access for <see cref="CalibrateResistor3Command"/>.
/// </summary>
public interface ICalibrateResistor3Command : IDeviceCommand
{
}
