/*
 * Maps a connected IO-Link sensor to the concrete CleverLevel device model type, passing all
 * builder and service dependencies unchanged to the shared factory base. GetTypeOfDeviceModel
 * picks the type from the sensor's vendor and device IDs and returns null for any sensor it does
 * not recognise.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;

namespace Ralrarex.Plugins.Sensors.CleverLevel
{
    public class CleverLevelDeviceModelFactory : DeviceModelFactoryBase
    {
        public CleverLevelDeviceModelFactory(
            IEnumerable<IDeviceParameterBuilder> parameterBuilders,
            IEnumerable<IDeviceCommandBuilder> commandBuilders,
            IEnumerable<IDeviceSignalBuilder> signalBuilders,
            INotificationService notificationService,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory)
            : base(parameterBuilders, commandBuilders, signalBuilders, notificationService, variableSyncManager, deviceCommandFactory)
        {
        }

        protected override Type GetTypeOfDeviceModel(IIoLinkSensor sensor)
        {
            // Only vendor 350 is handled; any other vendor yields null before the device ID is
            // even looked at.
            if (sensor.VendorId != 350)
            {
                return null;
            }

            // Each supported device ID maps to its own model class. For example, a vendor-350
            // sensor with DeviceId 1011 gets CleverLevelDeviceModel1011, while DeviceId 1012 falls
            // to default and gets null.
            switch (sensor.DeviceId)
            {
                case 1003:
                    return typeof(CleverLevelDeviceModel1003);
                case 1011:
                    return typeof(CleverLevelDeviceModel1011);
                case 1017:
                    return typeof(CleverLevelDeviceModel1017);
                default:
                    return null;
            }
        }
    }
}
