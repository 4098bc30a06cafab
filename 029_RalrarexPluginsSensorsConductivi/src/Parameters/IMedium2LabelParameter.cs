using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

/// <summary>
/// Device model key and typed access for <see cref="Medium2LabelParameter"/>.
/// </summary>
public interface IMedium2LabelParameter : IStringParameter
{
}
