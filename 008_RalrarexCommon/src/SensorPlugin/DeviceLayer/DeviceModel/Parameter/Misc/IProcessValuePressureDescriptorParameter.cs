using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Pressure;

/// <summary>
/// Device model key and typed access for <see cref="ProcessValuePressureDescriptorParameter"/>.
/// </summary>
public interface IProcessValuePressureDescriptorParameter : ILongParameter, IUnitProvidingParameter, IFactorProvidingParameter
{
}
