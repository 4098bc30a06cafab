using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Temperature;

/// <summary>
/// Calculated parameter whose limiter gives the allowed range of the lower range value (the output temperature at LRV), kept a minimum span away from the URV.
/// </summary>
public interface ICalculatedLrvLimiterProvidingParameter : IFloatParameter, ILimiterProvidingParameter
{
}
