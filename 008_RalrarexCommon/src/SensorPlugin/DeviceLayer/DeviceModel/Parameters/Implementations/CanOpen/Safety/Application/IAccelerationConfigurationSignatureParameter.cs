using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Application;

/// <summary>
/// Device model key and typed access for <see cref="AccelerationConfigurationSignatureParameter"/>.
/// </summary>
public interface IAccelerationConfigurationSignatureParameter : ILongParameter
{
}
