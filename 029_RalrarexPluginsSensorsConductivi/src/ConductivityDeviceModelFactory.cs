/*
 * Picks the concrete device model class for a connected IO-Link sensor from its vendor and device
 * IDs. The base class receives the parameter, command and signal builders along with the services.
 * Through GetTypeOfDeviceModel it learns which type to build, or null when no model here fits the
 * sensor.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Plugins.Sensors.Conductivity
{
    public class ConductivityDeviceModelFactory : DeviceModelFactoryBase
    {
        /// <summary>
        /// All six dependencies go to the base constructor unchanged, and the factory keeps no
        /// state of its own.
        /// </summary>
        public ConductivityDeviceModelFactory(IEnumerable<IDeviceParameterBuilder> parameterBuilders, IEnumerable<IDeviceCommandBuilder> commandBuilders, IEnumerable<IDeviceSignalBuilder> signalBuilders, INotificationService notificationService, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory)
            : base(parameterBuilders, commandBuilders, signalBuilders, notificationService, variableSyncManager, deviceCommandFactory)
        {
        }

        /// <summary>
        /// The vendor check runs before the device switch. A sensor from vendor 351 with device
        /// 1007 therefore returns null, while vendor 350 with device 1009 returns
        /// ConductivityDeviceModel1009.
        /// </summary>
        protected override Type GetTypeOfDeviceModel(IIoLinkSensor sensor)
        {
            if (sensor.VendorId != 350)
                return null;

            // Only these three device IDs produce a model; any other ID from the same vendor falls
            // through to null.
            switch (sensor.DeviceId)
            {
                case 1007:
                    return typeof(ConductivityDeviceModel1007);
                case 1009:
                    return typeof(ConductivityDeviceModel1009);
                case 1021:
                    return typeof(ConductivityDeviceModel1021);
                default:
                    return null;
            }
        }
    }
}
