/*
 * State parameter whose two queries report the remote signal as enabled or disabled.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Remote
{
    public interface IRemoteSignalEnableParameter : IStateParameter
    {
        bool IsEnabled();

        bool IsDisabled();
}
}
