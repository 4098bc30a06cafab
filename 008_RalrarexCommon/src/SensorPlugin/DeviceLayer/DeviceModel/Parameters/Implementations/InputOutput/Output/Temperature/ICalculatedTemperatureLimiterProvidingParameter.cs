using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Temperature;

/// <summary>
/// Calculated parameter whose limiter gives the allowed range of a temperature between the output temperatures at LRV and URV (the switching set points).
/// </summary>
public interface ICalculatedTemperatureLimiterProvidingParameter : IFloatParameter, ILimiterProvidingParameter
{
}
