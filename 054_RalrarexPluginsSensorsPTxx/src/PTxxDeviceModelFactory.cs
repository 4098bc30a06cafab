/*
 * Chooses the concrete device model type for an IO-Link sensor and leaves all other work to
 * DeviceModelFactoryBase. The constructor passes the parameter, command and signal builders, the
 * notification service, the sync manager and the command factory to the base class without
 * changes. GetTypeOfDeviceModel checks the vendor id first and the device id second, and returns
 * null for any sensor that fails either check.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;

namespace Ralrarex.Plugins.Sensors.PTxx
{
    public class PTxxDeviceModelFactory : DeviceModelFactoryBase
    {
        public PTxxDeviceModelFactory(IEnumerable<IDeviceParameterBuilder> parameterBuilders,
                                      IEnumerable<IDeviceCommandBuilder> commandBuilders,
                                      IEnumerable<IDeviceSignalBuilder> signalBuilders,
                                      INotificationService notificationService,
                                      IVariableSyncManager variableSyncManager,
                                      IDeviceCommandFactory deviceCommandFactory) : base(parameterBuilders,
                                                                                         commandBuilders,
                                                                                         signalBuilders,
                                                                                         notificationService,
                                                                                         variableSyncManager,
                                                                                         deviceCommandFactory)
        {
        }

        protected override Type GetTypeOfDeviceModel(IIoLinkSensor sensor)
        {
            // Example: vendor 350 with device 1019 yields PTxxDeviceModel1019, while vendor 350
            // with device 1020, or a sensor from any other vendor, yields null.
            if (sensor.VendorId != 350)
            {
                return null;
            }

            // Device id 1019 is the only case that maps to a type, so supporting another device
            // means adding a case here.
            switch (sensor.DeviceId)
            {
                case 1019: return typeof(PTxxDeviceModel1019);
                default: return null;
            }
        }
    }
}
