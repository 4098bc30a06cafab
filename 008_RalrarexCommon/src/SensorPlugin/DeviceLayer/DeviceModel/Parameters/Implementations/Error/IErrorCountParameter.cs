using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Error;

/// <summary>
/// Device model key of the device's error count, shown by the condition data group (plugin
/// 038 attaches its class).
/// </summary>
public interface IErrorCountParameter : ILongParameter
{
}
