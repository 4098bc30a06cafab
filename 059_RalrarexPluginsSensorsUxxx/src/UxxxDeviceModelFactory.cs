/*
 * Maps an IO-Link sensor to the device model type used for it, leaving the rest of construction to
 * DeviceModelFactoryBase. Only sensors with vendor ID 350 are considered, and among them only the
 * eleven device IDs listed below; anything else yields null.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;

namespace Ralrarex.Plugins.Sensors.Uxxx
{
    public class UxxxDeviceModelFactory : DeviceModelFactoryBase
    {
        public UxxxDeviceModelFactory(
            IEnumerable<IDeviceParameterBuilder> parameterBuilders,
            IEnumerable<IDeviceCommandBuilder> commandBuilders,
            IEnumerable<IDeviceSignalBuilder> signalBuilders,
            INotificationService notificationService,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory)
            : base(parameterBuilders,
                  commandBuilders,
                  signalBuilders,
                  notificationService,
                  variableSyncManager,
                  deviceCommandFactory)
        {
        }

        protected override System.Type GetTypeOfDeviceModel(IIoLinkSensor sensor)
        {
            if (sensor.VendorId != 350)
            {
                return null;
            }

            // The lookup table is built anew on each call. Its listing order has no effect, since
            // only the key is used.
            var deviceModelTypes = new Dictionary<int, System.Type>
            {
                { 3021, typeof(UxxxDeviceModel3021) },
                { 3001, typeof(UxxxDeviceModel3001) },
                { 3003, typeof(UxxxDeviceModel3003) },
                { 3005, typeof(UxxxDeviceModel3005) },
                { 3025, typeof(UxxxDeviceModel3025) },
                { 3007, typeof(UxxxDeviceModel3007) },
                { 3027, typeof(UxxxDeviceModel3027) },
                { 3013, typeof(UxxxDeviceModel3013) },
                { 3033, typeof(UxxxDeviceModel3033) },
                { 3009, typeof(UxxxDeviceModel3009) },
                { 3029, typeof(UxxxDeviceModel3029) },
            };

            // Example: vendor 350 with device ID 3025 returns typeof(UxxxDeviceModel3025), while
            // device ID 3011 returns null because it is not a key.
            return deviceModelTypes.ContainsKey(sensor.DeviceId) ? deviceModelTypes[sensor.DeviceId] : null;
        }
    }
}
