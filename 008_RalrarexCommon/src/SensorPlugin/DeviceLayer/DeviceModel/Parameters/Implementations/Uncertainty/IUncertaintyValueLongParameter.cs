using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Uncertainty;

/// <summary>
/// Device model key of the uncertainty value, which plugin 049 reads in place of the quality value.
/// No sensor in the tree names its variable.
/// </summary>
public interface IUncertaintyValueLongParameter : ILongParameter
{
}
