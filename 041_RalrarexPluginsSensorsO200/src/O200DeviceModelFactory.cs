/*
 * Maps a connected IO-Link sensor to the concrete O200 device model type for the base factory to
 * build. All parameter, command and signal builders and the services are passed to
 * DeviceModelFactoryBase unchanged.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using System;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.O200
{
    public class O200DeviceModelFactory : DeviceModelFactoryBase
    {
        public O200DeviceModelFactory( IEnumerable<IDeviceParameterBuilder> parameterBuilders,
             IEnumerable<IDeviceCommandBuilder> commandBuilders,
             IEnumerable<IDeviceSignalBuilder> signalBuilders,
             INotificationService notificationService,
             IVariableSyncManager variableSyncManager,
             IDeviceCommandFactory deviceCommandFactory ) :
             base( parameterBuilders, commandBuilders, signalBuilders, notificationService, variableSyncManager, deviceCommandFactory )
        {
        }

        /// <summary>
        /// Selects by vendor ID first, then by device ID. Returns null for any vendor other than
        /// 350 and for any device ID not listed.
        /// </summary>
        protected override Type GetTypeOfDeviceModel( IIoLinkSensor sensor )
        {
            // Checked first, so a sensor from another vendor whose device ID matches a case below
            // is not matched to an O200 model.
            if ( sensor.VendorId != 350 )
                return null;

            // Three models can be reached by two device IDs each: 233 and 8205 give
            // O200DeviceModel233, 225 and 8203 give O200DeviceModel225, and 221 and 8201 give
            // O200DeviceModel221. For example, DeviceId 8203 from vendor 350 returns
            // O200DeviceModel225. The other models are each matched by a single ID.
            switch ( sensor.DeviceId )
            {
                case 233:
                case 8205:
                    return typeof( O200DeviceModel233 );
                case 225:
                case 8203:
                    return typeof( O200DeviceModel225 );
                case 221:
                case 8201:
                    return typeof( O200DeviceModel221 );
                case 237:
                    return typeof( O200DeviceModel237 );
                case 213:
                    return typeof( O200DeviceModel213 );
                case 201:
                    return typeof( O200DeviceModel201 );
                case 211:
                    return typeof( O200DeviceModel211 );
                case 231:
                    return typeof( O200DeviceModel231 );
                case 205:
                    return typeof( O200DeviceModel205 );
                case 217:
                    return typeof( O200DeviceModel217 );
                case 209:
                    return typeof( O200DeviceModel209 );
                case 203:
                    return typeof( O200DeviceModel203 );
                case 207:
                    return typeof( O200DeviceModel207 );
                default:
                    return null;
            }
        }
    }
}
