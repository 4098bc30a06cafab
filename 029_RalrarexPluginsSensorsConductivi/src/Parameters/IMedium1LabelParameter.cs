using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

/// <summary>
/// Device model key and typed access for <see cref="Medium1LabelParameter"/>.
/// </summary>
public interface IMedium1LabelParameter : IStringParameter
{
}
