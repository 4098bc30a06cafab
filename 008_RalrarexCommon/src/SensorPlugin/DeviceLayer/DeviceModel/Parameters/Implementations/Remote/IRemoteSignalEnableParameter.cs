/*
 * Declares a long-valued parameter that answers through two separate queries whether it is enabled
 * or disabled.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Remote;

public interface IRemoteSignalEnableParameter : ILongParameter
{
    bool IsEnabled();
    bool IsDisabled();
}
