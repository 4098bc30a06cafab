/*
 * Chooses the concrete device model class for a connected IO-Link sensor. Building the model from
 * the injected parameter, command and signal builders is left to DeviceModelFactoryBase.
 * GetTypeOfDeviceModel returns null unless the vendor id is 350 and the device id is one of six
 * listed values.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;

namespace Ralrarex.Plugins.Sensors.OTxxx
{
    public class OTxxxDeviceModelFactory : DeviceModelFactoryBase
    {
        public OTxxxDeviceModelFactory(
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

        /// <summary>
        /// For example, vendor 350 with device 703 gives OTxxxId703DeviceModel, vendor 350 with
        /// device 702 gives null, and vendor 351 gives null for any device id.
        /// </summary>
        protected override Type GetTypeOfDeviceModel(IIoLinkSensor sensor)
        {
            // The vendor is checked first, so matching device ids from another vendor never select
            // a model here.
            if (sensor.VendorId != 350)
            {
                return null;
            }

            switch (sensor.DeviceId)
            {
                case 701:
                    return typeof(OTxxxId701DeviceModel);

                case 703:
                    return typeof(OTxxxId703DeviceModel);

                case 751:
                    return typeof(OTxxxId751DeviceModel);

                case 753:
                    return typeof(OTxxxId753DeviceModel);

                case 755:
                    return typeof(OTxxxId755DeviceModel);

                case 757:
                    return typeof(OTxxxId757DeviceModel);

                // Any other device id under this vendor yields null, as an unknown vendor does.
                default:
                    return null;
            }
        }
    }
}
