using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus.ErrorActivation;

/// <summary>
/// Device model key and typed access for <see cref="ChannelErrorVoltageUnderSetPointParameter"/>.
/// </summary>
public interface IChannelErrorVoltageUnderSetPointParameter : IBooleanParameter
{
}
