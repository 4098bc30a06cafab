using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;

/// <summary>
/// Device model key of the measurement sensitivity level, shown as a combo box by the signal
/// processing groups.
/// </summary>
public interface ISensitivityLevelParameter : ILongParameter
{
}
