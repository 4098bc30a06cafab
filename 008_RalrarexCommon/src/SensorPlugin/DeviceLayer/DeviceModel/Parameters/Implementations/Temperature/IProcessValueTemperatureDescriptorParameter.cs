using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;

/// <summary>
/// Device model key and typed access for <see cref="ProcessValueTemperatureDescriptorParameter"/>.
/// </summary>
public interface IProcessValueTemperatureDescriptorParameter : ILongParameter, IUnitProvidingParameter, IFactorProvidingParameter
{
}
