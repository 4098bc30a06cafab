using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;

/// <summary>
/// Device model key and typed access for <see cref="DeviceFunctionParameter"/>.
/// </summary>
public interface IDeviceFunctionParameter : ILongParameter, IUnitProvidingParameter
{
}
