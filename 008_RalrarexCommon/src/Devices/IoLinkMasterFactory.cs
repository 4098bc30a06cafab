/*
 * Builds devices for connections that are IO-Link master connections. The constructor wires one
 * sensor factory into one port factory, and every master this factory creates shares that port
 * factory. Create wraps each new master in a notification decorator, so callers always receive the
 * decorated device rather than the bare master.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Services.Names;
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.Devices
{
    public class IoLinkMasterFactory : IIoLinkMasterFactory, IConnectedDeviceFactory
    {
        private readonly INotificationService _notificationService;
        private readonly IIoLinkPortFactory _ioLinkPortFactory;

        public IoLinkMasterFactory(IIoddManager ioddManager, IIoddUpdateManager ioddUpdateManager, IIoddUpdateNotifier ioddUpdateNotifier, IVariableSyncManager syncManager, 
            INotificationService notificationService, IMetaDataBuilder metaDataBuilder, ISensorVariableFactory sensorVariableFactory,
            INameService nameService, IIolSensorIoddExtensionsFactory iolSensorIoddExtensionsFactory)
        {
            _notificationService = notificationService;

            var ioLinkSensorFactory = new IoLinkSensorFactory(ioddManager, ioddUpdateManager, ioddUpdateNotifier, metaDataBuilder, sensorVariableFactory, nameService, iolSensorIoddExtensionsFactory);
            _ioLinkPortFactory = new IoLinkPortFactory(ioLinkSensorFactory, syncManager);
        }

        /// <summary>
        /// This is the check callers make before Create. Create does not test the connection type
        /// itself.
        /// </summary>
        public bool CanCreateFor(IDeviceConnection connection)
        {
            return connection is IIoLinkMasterConnection;
        }

        /// <summary>
        /// Implemented explicitly, so it is reachable only through an IConnectedDeviceFactory
        /// reference.
        /// </summary>
        IDevice IConnectedDeviceFactory.Create(IDeviceConnection connection)
        {
            var ioLinkMaster = new IoLinkMaster(connection, _ioLinkPortFactory);
            return new IoLinkMasterNotificationDecorator(ioLinkMaster, _notificationService);
        }
    }

}
