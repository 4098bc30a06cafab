/*
 * Chooses which OMxx device model class to build for a connected IO-Link sensor, based on its
 * vendor and device IDs. Everything else, including the builders passed to the constructor, is
 * handled by DeviceModelFactoryBase.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;

namespace Ralrarex.Plugins.Sensors.OMxx
{
    public class OMxxDeviceModelFactory : DeviceModelFactoryBase
    {
        public OMxxDeviceModelFactory(IEnumerable<IDeviceParameterBuilder> parameterBuilders, IEnumerable<IDeviceCommandBuilder> commandBuilders, IEnumerable<IDeviceSignalBuilder> signalBuilders, INotificationService notificationService, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory) : base(parameterBuilders, commandBuilders, signalBuilders, notificationService, variableSyncManager, deviceCommandFactory)
        {
        }

        /// <summary>
        /// Returns null for any unrecognised vendor or device ID. For example, vendor 350 with
        /// device 609 gives the ampere model, 611 gives the voltage model, and 610 gives null.
        /// </summary>
        protected override Type GetTypeOfDeviceModel(IIoLinkSensor sensor)
        {
            switch (sensor.VendorId)
            {
                case 350:
                    switch (sensor.DeviceId)
                    {
                        // The ampere IDs run from 601 to 621 in steps of 4, and the voltage IDs
                        // below run from 603 to 619 in steps of 4, so the two lists never overlap.
                        case 601:
                        case 605:
                        case 609:
                        case 613:
                        case 617:
                        case 621:
                            return typeof(OMxxAmpereOutputDeviceModel);
                        case 603:
                        case 607:
                        case 611:
                        case 615:
                        case 619:
                            return typeof(OMxxVoltageOutputDeviceModel);
                        default:
                            return null;
                    }
                default:
                    return null;
            }
        }
    }
}
