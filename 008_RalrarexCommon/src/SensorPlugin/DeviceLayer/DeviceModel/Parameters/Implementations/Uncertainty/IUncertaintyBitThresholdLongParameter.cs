using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Uncertainty;

/// <summary>
/// Device model key of the uncertainty bit threshold; plugin 049 attaches it with no variable, and
/// nothing else names one.
/// </summary>
public interface IUncertaintyBitThresholdLongParameter : ILongParameter
{
}
