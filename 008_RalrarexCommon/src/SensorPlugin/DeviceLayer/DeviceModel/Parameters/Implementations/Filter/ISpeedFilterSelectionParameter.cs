using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter;

/// <summary>
/// Device model key of <see cref="SpeedFilterSelectionParameter"/>.
/// </summary>
public interface ISpeedFilterSelectionParameter : ILongParameter
{
}
