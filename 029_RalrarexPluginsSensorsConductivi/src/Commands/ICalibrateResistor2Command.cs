using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Plugins.Sensors.Conductivity.Commands;

/// <summary>
/// Device model key and typed access for <see cref="CalibrateResistor2Command"/>.
/// </summary>
public interface ICalibrateResistor2Command : IDeviceCommand
{
}
