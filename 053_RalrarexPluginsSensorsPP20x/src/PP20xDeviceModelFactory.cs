/*
 * Maps a connected IO-Link sensor to the PP20x device model type that should represent it. The
 * constructor hands all builders and services to the base factory. GetTypeOfDeviceModel returns a
 * model type only when both the vendor ID and the device ID match, and null otherwise.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;

namespace Ralrarex.Plugins.Sensors.PP20x
{
    public class PP20xDeviceModelFactory : DeviceModelFactoryBase
    {
        #region  Construction and Destruction 

        public PP20xDeviceModelFactory(IEnumerable<IDeviceParameterBuilder> parameterBuilders,
            IEnumerable<IDeviceCommandBuilder> commandBuilders, IEnumerable<IDeviceSignalBuilder> signalBuilders,
            INotificationService notificationService, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory)
            : base(parameterBuilders, commandBuilders, signalBuilders,
                notificationService, variableSyncManager, deviceCommandFactory)
        {
        }

        #endregion

        protected override Type GetTypeOfDeviceModel(IIoLinkSensor sensor)
        {
            // Any vendor other than 350 yields null, whatever the device ID.
            if (sensor.VendorId != 350) return null;

            // For example, vendor 350 with device 50013 gives PP20xDeviceModel50013, while vendor
            // 350 with device 50012 gives null.
            switch (sensor.DeviceId)
            {
                case 50011: return typeof(PP20xDeviceModel50011);
                case 50013: return typeof(PP20xDeviceModel50013);
                default: return null;
            }
        }
    }
}
