using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ModuleConfiguration;

/// <summary>
/// Device model key and typed access for <see cref="CurrentLimitParameter"/>.
/// </summary>
public interface ICurrentLimitParameter : IBooleanParameter
{
}
