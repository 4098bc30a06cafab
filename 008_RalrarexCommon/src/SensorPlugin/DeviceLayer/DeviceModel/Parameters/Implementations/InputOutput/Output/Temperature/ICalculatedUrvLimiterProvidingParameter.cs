using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Temperature;

/// <summary>
/// Calculated parameter whose limiter gives the allowed range of the upper range value (the output temperature at URV), kept a minimum span away from the LRV.
/// </summary>
public interface ICalculatedUrvLimiterProvidingParameter : IFloatParameter, ILimiterProvidingParameter
{
}
