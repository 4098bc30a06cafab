using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Application;

/// <summary>
/// Device model key of the safety acceleration parameter "speed source selector".
/// </summary>
public interface IAccelerationSpeedSourceSelectorParameter : ILongParameter
{
}
