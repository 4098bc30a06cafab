using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

/// <summary>
/// Device model key and typed access for <see cref="OutputCondLowerCurrentLimitParameter"/>.
/// </summary>
public interface IOutputCondLowerCurrentLimitParameter : ILongParameter
{
}
