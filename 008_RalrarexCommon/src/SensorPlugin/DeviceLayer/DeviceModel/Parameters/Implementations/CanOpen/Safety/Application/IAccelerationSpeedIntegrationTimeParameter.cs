using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Application;

/// <summary>
/// Device model key of the safety acceleration parameter "speed integration time".
/// </summary>
public interface IAccelerationSpeedIntegrationTimeParameter : ILongParameter
{
}
