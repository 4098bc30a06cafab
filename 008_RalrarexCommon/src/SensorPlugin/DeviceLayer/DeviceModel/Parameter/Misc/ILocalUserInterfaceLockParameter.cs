using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Lock;

/// <summary>
/// Device model key and typed access for <see cref="LocalUserInterfaceLockParameter"/>.
/// </summary>
public interface ILocalUserInterfaceLockParameter : IBooleanParameter
{
}
