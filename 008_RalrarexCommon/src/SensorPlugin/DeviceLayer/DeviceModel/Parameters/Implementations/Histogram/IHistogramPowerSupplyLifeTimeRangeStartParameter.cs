using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;

/// <summary>
/// Device model key and typed access for <see cref="HistogramPowerSupplyLifeTimeRangeStartParameter"/>.
/// </summary>
public interface IHistogramPowerSupplyLifeTimeRangeStartParameter : IFloatParameter
{
}
