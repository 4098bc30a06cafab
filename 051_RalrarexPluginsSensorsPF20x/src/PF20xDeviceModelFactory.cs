/*
 * Maps a connected IO-Link sensor to the concrete device model type this plugin supports, and
 * returns null for any sensor it does not match. The constructor only passes the builders and
 * services on to DeviceModelFactoryBase.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;

namespace Ralrarex.Plugins.Sensors.PF20x
{
    public class PF20xDeviceModelFactory : DeviceModelFactoryBase
    {
        public PF20xDeviceModelFactory(
            IEnumerable<IDeviceParameterBuilder> parameterBuilders,
            IEnumerable<IDeviceCommandBuilder> commandBuilders,
            IEnumerable<IDeviceSignalBuilder> signalBuilders,
            INotificationService notificationService,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory
        )
            : base(
                parameterBuilders,
                commandBuilders,
                signalBuilders,
                notificationService,
                variableSyncManager,
                deviceCommandFactory
            ) {}

        protected override Type GetTypeOfDeviceModel(IIoLinkSensor sensor)
        {
            // The vendor is checked first, so a sensor from any other vendor gets null whatever
            // its DeviceId is.
            if (sensor.VendorId != 350)
            {
                return null;
            }

            // Example: VendorId 350 with DeviceId 100001 yields PF20xDeviceModel100001, while
            // VendorId 350 with any other DeviceId falls through to null.
            if (sensor.DeviceId == 100001)
            {
                return typeof(PF20xDeviceModel100001);
            }
            
            return null;
        }
    }
}
