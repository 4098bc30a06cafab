/*
 * Chooses which device model class to create for a connected IO-Link sensor. The constructor
 * passes the parameter, command and signal builders and the services to DeviceModelFactoryBase
 * unchanged. The only logic here is GetTypeOfDeviceModel, which returns ULxxDeviceModel101015 for
 * one vendor and device ID pair and null for every other sensor.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Plugins.Sensors.ULxx.DeviceModel.Device101015;

namespace Ralrarex.Plugins.Sensors.ULxx
{
    public class ULxxDeviceModelFactory : DeviceModelFactoryBase
    {
        /// <summary>
        /// Holds no state of its own; every dependency goes to the base constructor.
        /// </summary>
        public ULxxDeviceModelFactory(IEnumerable<IDeviceParameterBuilder> parameterBuilders,
                                      IEnumerable<IDeviceCommandBuilder> commandBuilders,
                                      IEnumerable<IDeviceSignalBuilder> signalBuilders,
                                      INotificationService notificationService,
                                      IVariableSyncManager variableSyncManager,
                                      IDeviceCommandFactory deviceCommandFactory)
            : base(parameterBuilders, commandBuilders, signalBuilders, notificationService, variableSyncManager, deviceCommandFactory)
        {}

        protected override Type GetTypeOfDeviceModel(IIoLinkSensor sensor)
        {
            // The vendor ID is checked first. For example, a sensor with vendor 350 and device
            // 101015 passes both checks, while vendor 351 with device 101015 gets null.
            if (sensor.VendorId != 350) return null;

            if (sensor.DeviceId == 101015) return typeof(ULxxDeviceModel101015);

            // A matching vendor with any other device ID also gets null.
            return null;
        }
    }
}
