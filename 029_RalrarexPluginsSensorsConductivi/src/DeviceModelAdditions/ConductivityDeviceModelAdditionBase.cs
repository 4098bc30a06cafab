/*
 * Gives each conductivity addition a typed DeviceModel, fetched once through GetTypedDeviceModel
 * and then cached; a null result is fetched again on the next access.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.Conductivity.DeviceModelAdditions
{
    public abstract class ConductivityDeviceModelAdditionBase : DeviceModelAdditionBase
    {
        private ConductivityDeviceModelBase _deviceModel;
        public ConductivityDeviceModelBase DeviceModel
            => _deviceModel ?? (_deviceModel = GetTypedDeviceModel<ConductivityDeviceModelBase>());
    }
}
