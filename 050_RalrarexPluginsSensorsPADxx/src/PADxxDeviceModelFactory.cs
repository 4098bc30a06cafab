/*
 * Picks the concrete device model class for an IO-Link sensor from its vendor and device
 * identifiers. All model construction is left to DeviceModelFactoryBase, which receives the
 * injected builders and services unchanged.
 */
using Autofac;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Notifications;

using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using System;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.PADxx
{
    public class PADxxDeviceModelFactory :
        DeviceModelFactoryBase
    {
        public PADxxDeviceModelFactory(
            IEnumerable<IDeviceParameterBuilder> parameterBuilders,
            IEnumerable<IDeviceCommandBuilder> commandBuilders,
            IEnumerable<IDeviceSignalBuilder> signalBuilders,
            INotificationService notificationService,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory)
            : base(
                  parameterBuilders,
                  commandBuilders,
                  signalBuilders,
                  notificationService,
                  variableSyncManager,
                  deviceCommandFactory)
        {
        }

        protected override Type GetTypeOfDeviceModel(IIoLinkSensor sensor)
        {
            // Any other vendor gets null before the device id is looked at, so a matching device
            // id under a different vendor is not accepted.
            if (sensor.VendorId != 350)
            {
                return null;
            }

            switch (sensor.DeviceId)
            {
                case 1013:
                    return typeof(PADxxDeviceModel1013);
            }

            // Null also results for any other device id of this vendor, for example 1014.
            return null;
        }
    }
}
