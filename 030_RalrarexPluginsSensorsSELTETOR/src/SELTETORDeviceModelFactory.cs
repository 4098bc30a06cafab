/*
 * Chooses the concrete device model type for a connected IO-Link sensor. The constructor passes
 * every builder and service straight to DeviceModelFactoryBase. The only override maps the
 * sensor's vendor id and device id to one of six model classes. It returns null when the sensor is
 * not one this factory handles.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Plugins.Sensors.SELTETOR
{
    public class SELTETORDeviceModelFactory : DeviceModelFactoryBase
    {
        public SELTETORDeviceModelFactory(IEnumerable<IDeviceParameterBuilder> parameterBuilders,
            IEnumerable<IDeviceCommandBuilder> commandBuilders,
            IEnumerable<IDeviceSignalBuilder> signalBuilders,
            INotificationService notificationService,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory) : base(parameterBuilders, commandBuilders, signalBuilders, notificationService, variableSyncManager, deviceCommandFactory)
        {
        }
        protected override Type GetTypeOfDeviceModel(IIoLinkSensor sensor)
        {
            // Any other vendor id returns null at once, before the device id is examined.
            if (sensor.VendorId != 0x015E) return null;

            // Only six device ids match. For example, vendor 0x015E with device id 60005 yields
            // SELTETORDeviceModel60005, while device id 60002 falls to default and yields null.
            switch (sensor.DeviceId)
            {
                case 60001: return typeof(SELTETORDeviceModel60001);
                case 60003: return typeof(SELTETORDeviceModel60003);
                case 60005: return typeof(SELTETORDeviceModel60005);
                case 60007: return typeof(SELTETORDeviceModel60007);
                case 60009: return typeof(SELTETORDeviceModel60009);
                case 60011: return typeof(SELTETORDeviceModel60011);
                default: return null;
            }
        }
    }
}
