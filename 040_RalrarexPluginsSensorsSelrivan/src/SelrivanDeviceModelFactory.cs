/*
 * Picks which Selrivan device model class the base factory should build for a connected IO-Link
 * sensor, from its vendor ID and device ID. All builders and services are passed through unchanged
 * to DeviceModelFactoryBase.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
namespace Ralrarex.Plugins.Sensors.Selrivan
{
    using Ralrarex.Common.Devices.IoLink;
    using Ralrarex.Common.Notifications;
    using Ralrarex.Common.SensorPlugin.DeviceLayer;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Maps an IO-Link sensor to the concrete Selrivan device model type that the base factory
    /// builds.
    /// </summary>
    public class SelrivanDeviceModelFactory
         : DeviceModelFactoryBase
    {
        /// <summary>
        /// Every builder and service goes straight to the base constructor; this class adds no
        /// state of its own.
        /// </summary>
        public SelrivanDeviceModelFactory(
            IEnumerable<IDeviceParameterBuilder> parameterBuilders,
            IEnumerable<IDeviceCommandBuilder> commandBuilders,
            IEnumerable<IDeviceSignalBuilder> signalBuilders,
            INotificationService notificationService,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory)
            : base(parameterBuilders, commandBuilders, signalBuilders, notificationService, variableSyncManager, deviceCommandFactory)
        {
        }

        /// <summary>
        /// Returns null for any sensor whose vendor ID is not 350, and also for any device ID other
        /// than the three listed.
        /// </summary>
        protected override Type GetTypeOfDeviceModel(IIoLinkSensor sensor)
        {
            if (sensor.VendorId != 350)
            {
                return null;
            }

            // Each listed ID maps to the model class whose name carries the same number, for
            // example 2005 gives SelrivanDeviceModel2005.
            switch (sensor.DeviceId)
            {
                case 2001:
                    return typeof(SelrivanDeviceModel2001);
                case 2005:
                    return typeof(SelrivanDeviceModel2005);
                case 2013:
                    return typeof(SelrivanDeviceModel2013);
            }

            return null;
        }
    }
}
