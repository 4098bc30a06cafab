/*
 * Chooses the concrete device model type for a connected IO-Link sensor. All construction
 * dependencies are passed straight to DeviceModelFactoryBase, and this class only supplies the
 * type lookup.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;

namespace Ralrarex.Plugins.Sensors.EBxxx
{
    public class EBxxxDeviceModelFactory : DeviceModelFactoryBase
    {
        public EBxxxDeviceModelFactory(IEnumerable<IDeviceParameterBuilder> parameterBuilders, IEnumerable<IDeviceCommandBuilder> commandBuilders, IEnumerable<IDeviceSignalBuilder> signalBuilders, INotificationService notificationService, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory) : base(parameterBuilders, commandBuilders, signalBuilders, notificationService, variableSyncManager, deviceCommandFactory)
        {
        }
        
        protected override Type GetTypeOfDeviceModel(IIoLinkSensor sensor)
        {
            // Vendor is checked first, so a sensor from any other vendor yields null whatever its
            // device id.
            if (sensor.VendorId != 350)
            {
                return null;
            }

            // Example: VendorId 350 with DeviceId 40002 passes the first check but falls through
            // to the final null.
            if (sensor.DeviceId == 40001)
            {
                return typeof(EBxxxDeviceModel40001);
            }

            return null;
        }
    }
}
