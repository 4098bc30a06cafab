using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ModuleConfiguration;

/// <summary>
/// Device model key and typed access for <see cref="UserSerialNumberParameter"/>.
/// </summary>
public interface IUserSerialNumberParameter : IStringParameter
{
}
