using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.RR30.Parameters;

/// <summary>
/// Device model key and typed access for <see cref="ActiveProfileParameter"/>.
/// </summary>
public interface IActiveProfileParameter : ILongParameter
{
}
