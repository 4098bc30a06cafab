using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Common.Devices.IoLink
{
    /// <summary>
    /// Creates the ports of a master; all share the sensor factory and the sync manager.
    /// </summary>
    public class IoLinkPortFactory : IIoLinkPortFactory
    {
        private readonly IIoLinkSensorFactory _sensorFactory;
        private readonly IVariableSyncManager _syncManager;

        public IoLinkPortFactory(IIoLinkSensorFactory sensorFactory, IVariableSyncManager syncManager)
        {
            _sensorFactory = sensorFactory;
            _syncManager = syncManager;
        }

        public IIoLinkPort Create(IIoLinkMaster ioLinkMaster, IPortApi portApi)
        {
            return new IoLinkPort(ioLinkMaster, portApi, _sensorFactory, _syncManager);
        }
    }
}
