using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

/// <summary>
/// Device model key and typed access for <see cref="Medium1RangeEndParameter"/>.
/// </summary>
public interface IMedium1RangeEndParameter : IFloatParameter
{
}
